using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// Lays out one category's symbols as a grid of square cells on a host control it does not
	/// create. Highlights are drawn straight onto that control with CreateGraphics, and thumbnails
	/// are drawn later by the ThumbQueue timer. Each cell is ThumbnailWidth + 1 pixels on a side.
	/// </summary>
	public class SymbolView : IDisposable
	{
		public delegate void NotifySymbolViewSelChangedDelegate();

		/// <summary>
		/// Called whenever the selected symbol changes; may be null.
		/// </summary>
		public NotifySymbolViewSelChangedDelegate callbackNotifySymbolView = null;
		private ThumbQueue thumbQueue = null;
		/// <summary>
		/// Last hovered index, so the tooltip text is read from the category only when the pointer
		/// moves to another cell.
		/// </summary>
		private int oldMouseIndex = -1;

		private System.Windows.Forms.Control symbolViewBaseControl = null;
		private Category category = null;
		private Symbol symbol = null;
		private int thumbnailWidth = 64;
		private int padding = 0;
		private int numberOfColumns = 0;
		private int numberOfRows = 0;
		private int viewCapacity = 0;
		private int extraRows = 0;
		private int firstSymbolIndex = 0;
		private int selectedIndex = 0;
		private int symbolCount = 0;
		private Color backColor;
		private int topRow = 0;
		private System.Windows.Forms.VScrollBar scrollBar = null;
		private ToolTip toolTip = null;

		/// <summary>
		/// Empty constructor
		/// </summary>
		public SymbolView()
		{
		}

		/// <summary>
		/// The constructor of SymbolView using symbol control as its parameter
		/// </summary>
		/// <param name="baseControl"></param>
		public SymbolView(System.Windows.Forms.Control baseControl)
		{
			this.SymbolViewBaseControl = baseControl;
			this.SymbolViewBaseControl.Paint += new PaintEventHandler(this.SymbolViewBaseControl_Paint);
			this.SymbolViewBaseControl.Resize += new EventHandler(this.SymbolViewResize);
			this.SymbolViewBaseControl.MouseDown += new MouseEventHandler(this.SymbolViewBaseControl_MouseDown);
			this.SymbolViewBaseControl.MouseMove += new MouseEventHandler(this.SymbolViewBaseControl_MouseMove);
			
			// Delays are in milliseconds: the tip appears after one second and hides after two.
			this.toolTip = new ToolTip();
			this.toolTip.AutoPopDelay = 2000;
			this.toolTip.InitialDelay = 1000;
			this.toolTip.ReshowDelay = 500;
			this.toolTip.ShowAlways = false;

			this.BackColor = this.SymbolViewBaseControl.BackColor;
			this.scrollBar = new System.Windows.Forms.VScrollBar();
			this.scrollBar.Dock = DockStyle.Right;
			// Hidden until there are more symbols or rows than fit; OnSymbolViewResize shows it.
			this.scrollBar.Visible = false;
			this.scrollBar.Scroll += new ScrollEventHandler(this.scrollBar_Scroll);
			this.SymbolViewBaseControl.Controls.Add(this.scrollBar);
			// This ThumbQueue constructor creates no timer; the first queued thumbnail creates it.
			this.thumbQueue = new ThumbQueue(this);
		}

		/// <summary>
		/// Property: SymbolViewBaseControl
		/// </summary>
		public System.Windows.Forms.Control SymbolViewBaseControl
		{
			get {return this.symbolViewBaseControl;}
			set {this.symbolViewBaseControl = value;}
		}

		/// <summary>
		/// Property: SymbolViewCategory
		/// </summary>
		public Category SymbolViewCategory
		{
			get {return this.category;}
			set {this.category = value;}
		}

		/// <summary>
		/// Property: CurrentSymbol
		/// </summary>
		public Symbol CurrentSymbol
		{
			get{return this.symbol;}
			set{this.symbol = value;}
		}

		/// <summary>
		/// Property: ThumbnailWidth
		/// </summary>
		public int ThumbnailWidth
		{
			get{return this.thumbnailWidth;}
			set{this.thumbnailWidth = value;}
		}

		/// <summary>
		/// Property: Padding
		/// </summary>
		public int Padding
		{
			get{return this.padding;}
			set{this.padding = value;}
		}

		/// <summary>
		/// Property: NumberOfColumns
		/// </summary>
		public int NumberOfColumns
		{
			get{return this.numberOfColumns;}
			set{this.numberOfColumns = value;}
		}

		/// <summary>
		/// Property: NumberOfRows
		/// </summary>
		public int NumberOfRows
		{
			get{return this.numberOfRows;}
			set{this.numberOfRows = value;}
		}

		/// <summary>
		/// Property: ViewCapacity
		/// </summary>
		public int ViewCapacity
		{
			get{return this.viewCapacity;}
			set{this.viewCapacity = value;}
		}

		/// <summary>
		/// Property: ExtraRows
		/// </summary>
		public int ExtraRows
		{
			get{return this.extraRows;}
			set{this.extraRows = value;}
		}

		/// <summary>
		/// Property: FirstSymbolIndex
		/// </summary>
		public int FirstSymbolIndex
		{
			get{return this.firstSymbolIndex;}
			set{this.firstSymbolIndex = value;}
		}
		
		/// <summary>
		/// Property: SelectedIndex
		/// </summary>
		public int SelectedIndex
		{
			get{return this.selectedIndex;}
			set{this.selectedIndex = value;}
		}

		/// <summary>
		/// Property: SymbolCount
		/// </summary>
		public int SymbolCount
		{
			get{return this.symbolCount;}
			set{this.symbolCount = value;}
		}

		/// <summary>
		/// Property: BackColor (Color)
		/// </summary>
		public Color BackColor
		{
			get{return this.backColor;}
			set{this.backColor = value;}
		}

		/// <summary>
		/// Property: TopRow
		/// </summary>
		private int TopRow
		{
			get{return this.topRow;}
			set{this.topRow = value;}
		}
		  
		/// <summary>
		/// Set the current symbol view to the given category
		/// </summary>
		/// <param name="cat"></param>
		/// <param name="firstRow"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public int SetCategory(Category cat, int firstRow, int index)
		{
			this.SymbolViewCategory = cat;

			// A null category empties the queue and clears the selection and the current symbol;
			// the result is still 1.
			if (cat == null)
			{
				this.thumbQueue.DeleteCurrentQueue();
				this.SymbolCount = 0;
				this.SelectedIndex = 0;
				this.FirstSymbolIndex = 0;
				this.SelectByIndex(-1);
				return 1;
			}
			
			// The whole category is read and the file closed again before layout, since
			// SymbolCount comes from it.
			cat.OpenFile(FileAccess.Read);
			cat.ReadCategoryFile(true);
			cat.CloseFile();

			SymbolCount = cat.SymbolCount;
			// One queue entry per symbol; QueueThumb ignores any index outside this size.
			this.thumbQueue.CreateNewQueue(this.SymbolCount);
			// Layout must be recomputed for the new count before firstRow is clamped, because
			// ExtraRows and NumberOfColumns come from it. ScrollToRow also divides by
			// NumberOfColumns, which is 0 until the first layout.
			this.OnSymbolViewResize(this.SymbolViewBaseControl.ClientRectangle);		

			if (firstRow > this.ExtraRows) 
			{
				firstRow = this.ExtraRows;
			}

			this.ScrollToRow(firstRow);
		
			if (this.SymbolCount > 0) 
			{				
				this.SelectedIndex = index;
				this.SelectByIndex(this.SelectedIndex);
			} 
			else 
			{			
				this.SelectByIndex(-1);
			}
						
			this.SymbolViewBaseControl.Invalidate();
			return 1;
		}


		/// <summary>
		/// Return true if the input index is valid
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool IsValidIndex(int index)
		{
			// Valid indices run from 0 to SymbolCount - 1; with no symbols every index is invalid.
			if (index >= 0 && index < this.SymbolCount)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Check to see if the input symbol is visible
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool IsSymbolVisible(int index)
		{
			if (!IsValidIndex(index))
			{
				return false;
			}

			// The visible window runs from FirstSymbolIndex to FirstSymbolIndex + ViewCapacity -
			// 1, and ViewCapacity includes a partly shown bottom row.
			if (index >= this.FirstSymbolIndex 
				&& index < this.FirstSymbolIndex + this.ViewCapacity)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Copy the input symbol to be the current symbol
		/// </summary>
		/// <param name="sym"></param>
		public void SetSymbol(Symbol sym)
		{			
			// Delete the current symbol first before copying the input symbol
			if (this.CurrentSymbol != null)
			{
				// The view owns CurrentSymbol and disposes the previous one, so passing the object
				// already held disposes it before storing it. Null just releases the current
				// symbol.
				this.CurrentSymbol.Dispose();
				this.CurrentSymbol = null;
			}
				
			this.CurrentSymbol = sym;
		}

		/// <summary>
		/// Provide the fixed dimension of symbol thumbnail 
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Size GetDefaultThumbnailSize()
		{
			// Fixed at 64 by 64 whatever ThumbnailWidth is. Thumbnails are scaled to this size and
			// then centred in their cell.
			return new System.Drawing.Size(64, 64);
		}

		/// <summary>
		/// Read the input symbol from the disk or memory
		/// </summary>
		/// <param name="index"></param>
		/// <param name="flags"></param>
		/// <returns></returns>
		public int ReadSymbolFromFile(ref Symbol sym, int index, long flags)
		{
			// Returns -1 for no category, a null symbol, an invalid index or a file that would not
			// open; otherwise returns the category's own result.
			int stat = -1;
			// Check the input category (or against the symbol category)
			if (this.SymbolViewCategory == null)
			{
				return -1;
			}

			// Check the input symbol
			if (sym == null)
			{
				return -1;
			}

			// SelectedSymbol (-2) stands for whichever index is selected now.
			if (index == (int)SymbolSelectionOptions.SelectedSymbol)
			{
				index = this.SelectedIndex;
			}
			
			if (!IsValidIndex(index))
			{
				return -1;
			}
			
			// Read the symbol
			if (this.SymbolViewCategory.OpenFile(System.IO.FileAccess.Read) == 1)
			{
				stat = this.SymbolViewCategory.ReadSymbolFromFile(index,ref sym, flags);				
			}
			
			// Closed on every path past the checks, even when opening failed.
			this.SymbolViewCategory.CloseFile();

			return stat;			
		}

		/// <summary>
		/// Select the symbol by index
		/// </summary>
		/// <param name="index"></param>
		public void SelectByIndex(int index)
		{
			// NoSymbol (-1) clears the selection and disposes the current symbol without a
			// callback.
			if (index == (int)SymbolSelectionOptions.NoSymbol)
			{
				this.SelectedIndex = (int)SymbolSelectionOptions.NoSymbol;
				this.SetSymbol(null);
				return;
			}

			// Other out-of-range indices are ignored, leaving the selection and highlight
			// untouched.
			if (!IsValidIndex(index))
			{
				return;
			}
			
			if (!IsSymbolVisible(index))
			{
				if (index < this.FirstSymbolIndex)
				{
					// A symbol above the view becomes the top row.
					int row = (index / this.numberOfColumns);
					this.ScrollToRow(row);
				}
				else
				{
					int symRow = (index / this.NumberOfColumns);
					// A symbol below the view becomes the bottom row. With 4 columns and 3 rows,
					// index 25 is in row 6, so row 4 goes on top. ScrollToRow clamps the result to
					// 0..ExtraRows.
					int topRowOfView = symRow - (this.NumberOfRows - 1);
					this.ScrollToRow(topRowOfView);
				}
			}
			
			// Now, we are ready to change the highlight from the current symbol 
			// to the new symbol
			this.DrawHighlight(this.SelectedIndex, false);
			this.DrawHighlight(index, true);
			
			// Updated only after both highlight calls, since the erase call needs the previous
			// value.
			this.SelectedIndex = index;

			Symbol sym = new Symbol();
			// If the read fails, the new index and highlight stay, but CurrentSymbol keeps the
			// previous symbol and the owner is not notified.
			if (ReadSymbolFromFile(ref sym, this.SelectedIndex, (long)CategoryDataFlag.AllFlag) == -1)
			{
				return;
			}

			// The symbol read from the file is copied into a new symbol created from its data,
			// which then becomes the current symbol.
			string symbolString = sym.Data;
			Symbol tempSym = new Symbol(symbolString);
			tempSym.SymbolHandle = sym.SymbolHandle;
			tempSym.SymbolType = sym.SymbolType;
			tempSym.CategoryName = sym.CategoryName;
			tempSym.SymbolIndex = sym.SymbolIndex;
			this.SetSymbol(tempSym);

			if (this.callbackNotifySymbolView != null)
			{
				// Notify the parent that the current symbol selection has been changed
				this.callbackNotifySymbolView();		
			}
		}

		/// <summary>
		/// Select the symbol by handle
		/// </summary>
		/// <param name="handle"></param>
		public bool SelectByHandle(long handle)
		{
			// Handles of 0 or less never match. A handle absent from the category gives an invalid
			// index and false.
			if (this.SymbolViewCategory == null || handle <= 0)
			{
				return false;
			}

			int symbolIndex = this.SymbolViewCategory.GetIndexFromHandle(handle);

			if (IsValidIndex(symbolIndex))
			{
				this.SelectByIndex(symbolIndex);
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Return the rectangle that contains the given symbol in the symbol viewer 
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public System.Drawing.Rectangle GetBounds(int index)
		{
			if (index == (int)SymbolSelectionOptions.SelectedSymbol)
			{
				index = this.SelectedIndex;
			}
			
			if (!IsValidIndex(index))
			{
				// An empty rectangle intersects nothing, so an invalid index is never queued or
				// highlighted.
				return new System.Drawing.Rectangle(0, 0, 0, 0);
			}
			
			// Position is relative to FirstSymbolIndex, giving coordinates in the scrolled view.
			// With 4 columns, first index 4 and index 9: offset 5, column 1, row 1, rectangle (65,
			// 65, 65, 65).
			int column = ((index - this.FirstSymbolIndex) 
				% this.NumberOfColumns);
			int row = ((index - this.FirstSymbolIndex) 
				/ this.NumberOfColumns);
			
			int left = column * (this.ThumbnailWidth + 1);
			int top = row * (this.ThumbnailWidth + 1);
			
			return new System.Drawing.Rectangle(left, top, this.ThumbnailWidth 
				+ 1, this.ThumbnailWidth + 1);			
		}
		
		/// <summary>
		/// Get the symbol index order based on the given coordinates(point)
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public int GetIndexFromPoint(System.Drawing.Point point)
		{
			int row = 0;
			int column = 0;
			int offset = 0;
			int invalid = -1;

			// The reverse of GetBounds. A point right of the last column, below the last counted
			// row or past the last symbol gives -1.
			if (point.X < 0 || point.Y < 0)
			{
				return invalid;
			}
			
			// Get which cell is clicked
			column = (point.X / (this.ThumbnailWidth + 1));
			
			if (column >= this.numberOfColumns)
			{
				return invalid;
			}
			
			row = (point.Y / (this.ThumbnailWidth + 1));
			
			// Check for valid column,row
			if (row >= this.NumberOfRows)
			{
				return invalid;
			}
		
			offset = (row * this.numberOfColumns) + column;
			
			// Return the index of the symbol user selected
			if (!IsValidIndex(this.FirstSymbolIndex + offset))
			{
				return invalid;
			}

			return (this.FirstSymbolIndex + offset);
		}
		
		/// <summary>
		/// Call the DrawSymbolView method to redraw the symbo viewer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SymbolViewBaseControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawSymbolView(sender, e);
		}
		
		/// <summary>
		/// Redraw the symbol view based on the given area maintained by its parent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void DrawSymbolView(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (sender == null || e == null)
			{
				return;
			}

			if (this.SymbolViewCategory == null)
			{
				return;
			}

			// Loop through the visible symbol of the current viewer and queue the symbol
			// whose area intersects with the clip rectangle for processing
			for (int i = 0; 
				((FirstSymbolIndex + i) < SymbolCount) 
				&& (i < ViewCapacity); i++)
			{
						
				System.Drawing.Rectangle boundThumb = GetBounds(FirstSymbolIndex + i);					
						
				// Restrict the rectangle to fit inside the border
				boundThumb.Inflate(-this.Padding, -this.Padding);

				// Padding shrinks the cell on each side before the clip test, matching the area
				// TryToDrawOne draws into.
				if (boundThumb.IntersectsWith(e.ClipRectangle))
				{
					// Painting only queues the thumbnail. The timer draws it later, so a visible
					// cell can stay blank for a few ticks.
					thumbQueue.QueueThumb(FirstSymbolIndex + i);
				}
			}
					
			// The highlight is drawn straight onto the control, so every repaint has to draw it
			// again.
			if (IsValidIndex(this.SelectedIndex))
			{
				this.DrawHighlight(this.SelectedIndex, true);
			}
		}
		
		/// <summary>
		/// Call the OnSymbolViewResize to redraw the whole symbol viewer when resize event triggered
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SymbolViewResize(object sender, System.EventArgs e)
		{
			// The host control must be a Panel for this cast to succeed.
			this.OnSymbolViewResize(((System.Windows.Forms.Panel)sender).ClientRectangle);
		}
	
		/// <summary>
		/// Redraw the entire symbol viewer when being triggered by SymbolViewResize
		/// </summary>
		/// <param name="viewBounds"></param>
		private void OnSymbolViewResize(System.Drawing.Rectangle viewBounds)
		{
			// One column fewer than fits is used, and never fewer than one. A 330-pixel width
			// gives 330 / 65 = 5, so 4 columns.
			this.NumberOfColumns = (viewBounds.Width 
				/ (this.ThumbnailWidth + 1)) - 1;
			
			if (this.NumberOfColumns < 1)
			{
				this.NumberOfColumns = 1;
			}
			
			// Counts a partly visible bottom row. A height of 200 gives 1 + 199 / 65 = 4 rows; a
			// height of 195 gives exactly 3.
			this.NumberOfRows = 1 + ((viewBounds.Height - 1) 
				/ (this.ThumbnailWidth + 1));
			
			int rows = this.NumberOfRows;


			int columns = this.NumberOfColumns;
			int capacity;
			capacity = columns * rows;
			this.ViewCapacity = capacity;
			int viewRows;
			// Symbol rows plus two more. 10 symbols in 4 columns give 9 / 4 + 1 = 3 rows, so
			// viewRows is 5. With no symbols, (-1) / columns truncates to 0, so it is still 3.
			viewRows = 2 + ((SymbolCount - 1) / columns) + 1;
			// ExtraRows is the highest top row ScrollToRow accepts.
			this.ExtraRows = viewRows - rows;
			if (this.ExtraRows < 0)
			{
				this.ExtraRows = 0;
			}
			if ((this.ViewCapacity < this.SymbolCount) || (this.ExtraRows != 0))
			{
				// There are more symbols then can be displayed at once or the scrollbar config has changed
				// make sure the scrollbar is on display and configure it properly				
				this.scrollBar.Visible = true;
				// The scroll range is measured in DefaultThumbWidth steps, not ThumbnailWidth.
				this.scrollBar.Maximum = (viewRows*(int)DefaultValues.DefaultThumbWidth)+2;
				this.scrollBar.Minimum = 0;
				this.scrollBar.LargeChange = NumberOfRows*((int)DefaultValues.DefaultThumbWidth+2);
				this.scrollBar.SmallChange = (int)DefaultValues.DefaultThumbWidth + 2;
			}
			else
			{
				// Now we can display all symbols at once; don't need a scrollBar.
				this.scrollBar.Visible = false;
			}
		}

 
		/// <summary>
		/// Determine what happen if scroll by rows 
		/// </summary>
		/// <param name="rowNumber"></param>
		public void ScrollToRow(int rowNumber)
		{
			int widgetHeight;
			// Clamps to 0..ExtraRows and leaves FirstSymbolIndex a whole multiple of
			// NumberOfColumns. NumberOfColumns must already be at least 1.
			if (rowNumber < 0)
			{
				rowNumber = 0;
			}
			if (rowNumber > this.ExtraRows)
			{
				rowNumber = this.ExtraRows;
			}
			int curRow = this.FirstSymbolIndex / this.NumberOfColumns;
			if (rowNumber == curRow)
			{
				return;		// no scrolling required
			}
			widgetHeight = (curRow - rowNumber)*((int)DefaultValues.DefaultThumbWidth+1);
			// When moving toward the top, the strip below the last row of cells is filled with
			// BackColor.
			if (widgetHeight> 0)
			{
				// Clear the region below the rows of thumbnails
				Rectangle b = this.SymbolViewBaseControl.ClientRectangle;
				Rectangle fillRect = new Rectangle(new Point(0, NumberOfRows*(ThumbnailWidth+1)),b.Size);
				System.Drawing.Graphics g = this.SymbolViewBaseControl.CreateGraphics();
				if (g != null)
				{
					System.Drawing.SolidBrush fillBrush = new SolidBrush(this.BackColor);
						
					g.FillRectangle(fillBrush, fillRect);
					fillBrush.Dispose();
					fillBrush = null;

					g.Dispose();
					g = null;
				}
			}
			// Setting Value does not raise the Scroll event, so this does not re-enter
			// scrollBar_Scroll.
			this.scrollBar.Value = rowNumber*(int)DefaultValues.DefaultThumbWidth;
			this.scrollBar.Value += 5;
			// Set last, because curRow above was computed from the previous FirstSymbolIndex.
			this.FirstSymbolIndex = rowNumber*this.NumberOfColumns;
			// The scroll bar's own scrolling compares against the row shown now.
			this.TopRow = rowNumber;
		}

		/// <summary>
		/// The scroll value is divided by the default thumbnail width plus one to get the top row
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void scrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			int topRow = e.NewValue/((int)DefaultValues.DefaultThumbWidth+1);
			
			// TopRow holds the last row reached by the scroll bar, so further Scroll events within
			// the same row do nothing.
			if (this.TopRow == topRow)
			{
				return;		// No change
			}
			this.TopRow = topRow;
			
			this.ScrollToRow(topRow);
			// ScrollToRow only moves the window; the repaint queues the newly visible thumbnails.
			this.SymbolViewBaseControl.Invalidate();
		}

		/// <summary>
		/// Determines whether the current symbol is highlighted or not
		/// </summary>
		/// <param name="index"></param>
		/// <param name="drawHighlight"></param>
		private void DrawHighlight(int index, bool drawHighlight)
		{
			if (index == (int)SymbolSelectionOptions.NoSymbol)
			{
				return;
			}

			if (!IsValidIndex(index))
			{
				return;
			}
			
			Color highlightColor;		
			
			// Erasing paints the frame in the system Window colour, not in BackColor.
			if (drawHighlight)
			{
				// Draw a highlight color border
				highlightColor = Color.FromKnownColor(KnownColor.Highlight);
			}
			else
			{
				// Draw a window color border
				highlightColor = Color.FromKnownColor(KnownColor.Window);
			}
			
			System.Drawing.Rectangle bounds = this.GetBounds(index);
			System.Drawing.Graphics g = this.SymbolViewBaseControl.CreateGraphics();
			if (g != null)
			{

				// A 2-pixel frame drawn as four strips inside the cell. For bounds (65, 0, 65,
				// 65), the right strip covers x 128 and 129.
				int thickness = 2;
				System.Drawing.SolidBrush br = new SolidBrush(highlightColor);
				
				g.FillRectangle(br, bounds.Left, bounds.Top, thickness, bounds.Height);
				g.FillRectangle(br, bounds.Left, bounds.Top, bounds.Width, thickness);
				g.FillRectangle(br, bounds.Right-thickness, bounds.Top, thickness, bounds.Height);
				g.FillRectangle(br, bounds.Left, bounds.Bottom-thickness, bounds.Width, thickness);
				
				br.Dispose();
				br = null;

				g.Dispose();
				g = null;
			}
		}

		/// <summary>
		/// Mouse Down event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SymbolViewBaseControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				SymbolViewLeftMouseDown(sender, e);
			}
		}

		/// <summary>
		/// Show symbol description on MouseMove
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SymbolViewBaseControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.SymbolViewCategory != null)
			{
				int index = GetIndexFromPoint(new System.Drawing.Point(e.X, e.Y));
				if(index < 0)
				{
					// Off the grid the tooltip text is cleared, and the cell is read again on the
					// way back.
					this.toolTip.SetToolTip(this.SymbolViewBaseControl, "");
					oldMouseIndex = -1;
					return;
				}	
			
				if (oldMouseIndex == index)
				{
					return;
				}
				
				oldMouseIndex = index;

				// The description is read from the category each time the hovered cell changes.
				string desc = this.SymbolViewCategory.ReadSymDesc(index);
				this.toolTip.SetToolTip(this.SymbolViewBaseControl, desc);
			}
		}
		
		/// <summary>
		/// Select symbol based on given event parameters
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SymbolViewLeftMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int index = GetIndexFromPoint(new System.Drawing.Point(e.X, e.Y));
			if (!IsValidIndex(index))
			{
				return;
			}

			// Select the symbol by index
			this.SelectByIndex(index);
			
			// Notify the parent that the current symbol selection has been changed
			if (this.callbackNotifySymbolView != null)
			{
				// SelectByIndex has already notified after a successful read, so a click reaches
				// the owner a second time here.
				this.callbackNotifySymbolView();
			}
		}

		/// <summary>
		/// Unhooks the four handlers so the host control stops calling into this view, then stops
		/// the thumbnail timer and releases the tooltip.
		/// </summary>
		public void Dispose()
		{
			if(this.scrollBar != null)
			{
				this.scrollBar.Scroll-= new ScrollEventHandler(this.scrollBar_Scroll);
				this.scrollBar.Dispose();
			}
			
			if (this.SymbolViewBaseControl != null)
			{
				this.SymbolViewBaseControl.Paint-= new PaintEventHandler(this.SymbolViewBaseControl_Paint);
				this.SymbolViewBaseControl.Resize-= new EventHandler(this.SymbolViewResize);
				this.SymbolViewBaseControl.MouseDown-= new MouseEventHandler(this.SymbolViewBaseControl_MouseDown);
				this.SymbolViewBaseControl.MouseMove-= new MouseEventHandler(this.SymbolViewBaseControl_MouseMove);
			}

			if (this.thumbQueue != null)
			{
				this.thumbQueue.Dispose();
			}
			this.toolTip.Dispose();
		}
	}
}
