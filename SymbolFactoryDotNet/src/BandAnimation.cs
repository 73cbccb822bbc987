/*
 * Builds and maintains a scrolling editor of animation bands inside a host panel, for either an
 * ActiveSymbol or a Cutaway, chosen by the runtime type of the object given to the constructor.
 * Each band is one row of controls: a caption, a preview panel, a style combo, a color button, and
 * a breakpoint box for every band but the last. The rows are kept in parallel lists where entry i
 * belongs to band i, alongside one preview copy of the symbol per row in activeSymbolArray. Row
 * edits flow through UpdateBandAppearance, which restyles the preview copies, repaints their
 * panels and then writes every row back into the edited object's bands through ExchangeBandValue.
 * UpdateBandControls goes the other way, loading stored bands into the rows, while the
 * stopUpdating flag keeps that load from triggering write-backs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SymbolFactoryNetEngine;
using NetToolKit;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// Keeps the band rows and their preview copies in step with the bands of one edited object.
	/// Every per-band list is indexed by band, so adding or removing a band has to touch each list
	/// at the same index.
	/// </summary>
	class BandAnimation
	{
		#region Member Variables
		/// <summary>
		/// Host panel that owns every band control; each control's position is computed against the
		/// panel's current auto-scroll offset.
		/// </summary>
		private Panel MainPanel;
		/// <summary>
		/// Edited object in standard mode; it is not set in cutaway mode.
		/// </summary>
		private ActiveSymbol activeSymbol;
		/// <summary>
		/// Edited object in cutaway mode; when set, BandCount reads its band list before anything
		/// else.
		/// </summary>
		private Cutaway cutaway;
		/// <summary>
		/// Row being built; each Create method reads it to place its control at currentControlIndex
		/// * rowHeight.
		/// </summary>
		private int currentControlIndex = 0;
		/// <summary>
		/// Band count being built toward. CreateOneBandControl compares against newBandCount - 1 to
		/// leave the last band without a breakpoint box, so it must be set before rows are created.
		/// </summary>
		private int newBandCount = 0;
		/// <summary>
		/// While true, UpdateBandAppearance returns at once, so loading controls from the symbol
		/// does not write half-loaded rows back into that same symbol.
		/// </summary>
		private bool stopUpdating = false;
		/// <summary>
		/// Caption labels, one per band; together with the lists below it forms parallel arrays
		/// where entry i belongs to band i.
		/// </summary>
		private ArrayList LabelCaptionList = new ArrayList();
		/// <summary>
		/// Preview panels, one per band; PreviewPanel_Paint finds a panel's row by its position in
		/// this list.
		/// </summary>
		public ArrayList PreviewPanelList = new ArrayList();
		private ArrayList StyleComboList = new ArrayList();
		private ArrayList ColorButtonList = new ArrayList();
		/// <summary>
		/// NetColorButton wrappers around the buttons in ColorButtonList, at the same indices; band
		/// colors are read from these wrappers.
		/// </summary>
		private ArrayList NetColorButtonList = new ArrayList();
		/// <summary>
		/// Breakpoint boxes, one fewer than bands: box i holds band i's breakpoint and sits just
		/// below that band's row, and the last band has none.
		/// </summary>
		private ArrayList BandValueTextList = new ArrayList();
		/// <summary>
		/// One-pixel separator lines, one per band.
		/// </summary>
		private ArrayList DividerList = new ArrayList();
		
		/// <summary>
		/// One preview copy per band, ActiveSymbol in standard mode and Cutaway in cutaway mode;
		/// each copy has UpdateBandAppearance hooked to its redraw callback.
		/// </summary>
		public ArrayList activeSymbolArray = new ArrayList();
		
		/// <summary>
		/// Subtracted from every control's base y offset.
		/// </summary>
		private int verticalGap = 10;
		/// <summary>
		/// Vertical pitch in pixels from one band row to the next.
		/// </summary>
		private int rowHeight = 62;
		/// <summary>
		/// Fallback band count, used only when neither edited object exposes a band list, and the
		/// value the BandCount setter compares against to skip a no-op.
		/// </summary>
		private short bandCount = 0;
		private int mode = (int)AnimationModeOptions.DiscreteColorFill;
		/// <summary>
		/// Stays zero until the constructor picks StandardControl or CutawayControl; SetBandSymbol
		/// and every mode-dependent branch read it.
		/// </summary>
		private ControlTypes controlType = (ControlTypes)0;
		#endregion
		
		#region Constructor And Destructor
		public BandAnimation()
		{	
			CreateAllBandControls();
		}

		/// <summary>
		/// Standard mode is chosen only when the runtime type is exactly
		/// SymbolFactoryNetEngine.ActiveSymbol; any other object is cast to Cutaway in
		/// SetBandSymbol. ControlType is set first because SetBandSymbol branches on it.
		/// </summary>
		public BandAnimation(Panel panel, object symbol)
		{
			this.MainPanel = panel;
			Type symbolType = symbol.GetType();
			if (symbolType.FullName == "SymbolFactoryNetEngine.ActiveSymbol")
			{
				this.ControlType = ControlTypes.StandardControl;
				SetBandSymbol(ref symbol);
				stopUpdating = true;
				// newBandCount must equal the stored count before CreateAllBandControls, so that
				// the last row is built without a breakpoint box.
				newBandCount = activeSymbol.BandCount;
				CreateAllBandControls();
				// The bandCount field is still 0 here, so this assignment passes the setter's
				// equality check. Because the rows already exist, ChangeNumberOfBandControls adds
				// none, and the call mainly records the count and reapplies the mode.
				BandCount = activeSymbol.BandCount;
				// The Mode setter reacts only when the stored mode differs from the field's
				// default, DiscreteColorFill.
				Mode = (AnimationModeOptions)activeSymbol.AnimationMode;
				stopUpdating = false;
			}
			else
			{
				this.ControlType = ControlTypes.CutawayControl;
				SetBandSymbol(ref symbol);
				stopUpdating = true;
				newBandCount = cutaway.BandCount;
				CreateAllBandControls();
				BandCount = cutaway.BandCount;
				Mode = (AnimationModeOptions)cutaway.AnimationMode;
				stopUpdating = false;
			}
			// UpdateBandControls sets combo indexes and box texts, which fire their change
			// handlers; holding updates keeps those handlers from writing partly loaded rows back.
			// The final UpdateBandAppearance then pushes the fully loaded state once.
			stopUpdating = true;
			UpdateBandControls(true);
			stopUpdating = false;
			UpdateBandAppearance();
		}
		
		/// <summary>
		/// Empties and drops the per-row lists, then detaches and disposes the preview copies.
		/// </summary>
		~BandAnimation()
		{
			LabelCaptionList.Clear();
			LabelCaptionList = null;
			PreviewPanelList.Clear();
			PreviewPanelList = null;
			StyleComboList.Clear();
			StyleComboList = null;
			ColorButtonList.Clear();
			ColorButtonList = null;
			NetColorButtonList.Clear();
			NetColorButtonList = null;
			BandValueTextList.Clear();
			BandValueTextList = null;
			DividerList.Clear();
			DividerList = null;

			ClearBandNotification();
		}
		#endregion
		
		#region Property Accessors
		public short BandCount
		{
			get
			{
				// Counts the edited object's band list, cutaway first, so the value follows bands
				// as they are added or removed; the bandCount field is only a fallback.
				if (cutaway != null && cutaway.GetBands() != null)
					return( (short)cutaway.GetBands().Count);
				if (activeSymbol != null && activeSymbol.GetBands() != null)
					return((short)activeSymbol.GetBands().Count);
				return(this.bandCount);
			}
			set
			{
				// Counts below 1, and a count equal to the last one set, are ignored. Example:
				// going from 3 to 5 adds rows for indices 3 and 4, records 5, then reapplies the
				// mode so the new rows get the mode's visibility and enabled state.
				if (value < 1)
					return;
				else if (value == this.bandCount)
					return;
				newBandCount = value;
				ChangeNumberOfBandControls(value);
				this.bandCount = (short)value;
				ChangeModeControls((AnimationModeOptions)Mode);
				UpdateBandAppearance();
			}
		}
		
		public AnimationModeOptions Mode
		{
			get
			{
				return((AnimationModeOptions) ((short)this.mode));
			}
			set
			{
				// Setting the same mode does nothing; otherwise the controls are switched before
				// the new value is stored.
				if (this.mode == (int)value)
					return;
				ChangeModeControls(value);
				this.mode = (int)value;
			}
		}

		private ControlTypes ControlType
		{
			get
			{
				return(this.controlType);
			}
			set
			{
				this.controlType = value;
			}
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Does nothing when the edited object of the current mode is null.
		/// </summary>
		public void ClearBandNotification()
		{
			if(this.ControlType == ControlTypes.StandardControl)
			{
				if(activeSymbol != null)
				{
					// Each handler is detached from the edited object and from every preview copy,
					// and each copy leaves the shared timer. The list is then emptied so the copies
					// can be collected.
					activeSymbol.callbackNotifyRedraw -= new ActiveSymbol.NotifyRedrawDelegate(UpdateBandAppearance);
					for (int i = 0; i < activeSymbolArray.Count; ++i)
					{
						ActiveSymbol activeTemp = (ActiveSymbol)activeSymbolArray[i];
						activeTemp.callbackNotifyRedraw -= new ActiveSymbol.NotifyRedrawDelegate(UpdateBandAppearance);
						activeTemp.Dispose();
					}
					activeSymbolArray.Clear();
				}
			}
			else if(this.ControlType == ControlTypes.CutawayControl)
			{
				if(cutaway != null)
				{
					cutaway.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(UpdateBandAppearance);

					for (int i = 0; i < activeSymbolArray.Count; ++i)
					{
						Cutaway cutawayTemp = (Cutaway)activeSymbolArray[i];
						cutawayTemp.callbackNotifyRedraw -= new Cutaway.NotifyRedrawDelegate(UpdateBandAppearance);
						cutawayTemp.Dispose();
					}
				
					activeSymbolArray.Clear();
				}
			}
		}
	
		/// <summary>
		/// Stores symbol as the edited object for the current ControlType, which must already be
		/// set, and removes the old preview copies from the list. ClearBandNotification is the
		/// method that detaches and disposes them, and callers build new copies afterwards.
		/// </summary>
		public void SetBandSymbol(ref object symbol)
		{
			if (this.ControlType == ControlTypes.StandardControl)
			{
				this.activeSymbol = (ActiveSymbol)symbol;
				if(activeSymbolArray != null)
				{
					activeSymbolArray.Clear();
				}
			}
			else
			{
				this.cutaway = (Cutaway)symbol;
				if(activeSymbolArray != null)
				{
					activeSymbolArray.Clear();
				}
			
			}
		

		}
		
		/// <summary>
		/// Rebuilds the preview copies, one per band of activeSymbol; this applies to standard mode
		/// only, and activeSymbol must not be null.
		/// </summary>
		public void CreateActiveSymbols()
		{
			if(activeSymbolArray != null)
				activeSymbolArray.Clear();
			for (int i = 0; i < activeSymbol.BandCount; ++i)
			{
				CreateActiveSymbol();
			}
		}

		/// <summary>
		/// For each band, builds its row and its preview copy in the same pass, so that row i and
		/// activeSymbolArray[i] line up. The mode is applied afterwards so the new rows start with
		/// the mode's visibility.
		/// </summary>
		public void CreateAllBandControls()
		{	
			for (int i = 0; i < BandCount; ++i)
			{
				this.currentControlIndex = i;
				CreateOneBandControl();
				if (this.ControlType == ControlTypes.StandardControl)
				{
					CreateActiveSymbol();
				}
				else
				{
					CreateCutaway();
				}
			}
			ChangeModeControls(Mode);
			UpdateBandAppearance();
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Grows or shrinks the rows to count. The scroll is reset to the top first, because every
		/// Create method places its control relative to the current scroll offset.
		/// </summary>
		private void ChangeNumberOfBandControls(int count)
		{
			if (count < 1)
				return;
			this.MainPanel.AutoScrollPosition = new Point(this.MainPanel.AutoScrollPosition.X, 0);
			newBandCount = count;
			// Shrinking removes rows from the end and returns; nothing is created on that path.
			if (newBandCount < BandCount)
			{
				RemoveBands(BandCount - newBandCount);
				return;
			}		
			// Each new index gets a full row, a default band stored in the edited object, and a
			// preview copy.
			for (int i = BandCount; i < newBandCount; ++i)
			{
				this.currentControlIndex = i;
				CreateLabelCaption();
				CreatePreviewPanel();
				CreateStyleComboBox();
				CreateColorButton();
				// A box is added only while there are fewer than newBandCount - 1 boxes. Example:
				// growing from 2 to 3 bands with one box, the box for band 1 is created at row
				// position 1, and the new last band gets none.
				if(BandValueTextList != null)
				{
					if (BandValueTextList.Count != this.newBandCount-1)
						CreateBandValueTextbox();
				}
				else
					CreateBandValueTextbox();
				currentControlIndex = i;
				CreateDivider();
				// The default caption is Band followed by the one-based index, so i = 2 gives
				// Band3. The label above was built before this band existed, so it already fell
				// back to the same text.
				string bandCaption = "Band";
				int j = i+1;
				bandCaption += j.ToString();
				// In standard mode the new band starts with style BlinkShaded, color red and the
				// caption above. In cutaway mode it starts with BandOriginalColor and red.
				Object sym = activeSymbol;
				if (this.ControlType == ControlTypes.StandardControl)
				{
					SymbolFactoryNetEngine.Band newBand = new SymbolFactoryNetEngine.Band(0, 0, false, BandStyleOptions.BlinkShaded, Color.Red, bandCaption,ref sym);
					activeSymbol.SetBand(i, newBand); 
				}
				else
				{
					SymbolFactoryNetEngine.CutawayBands newBand = new SymbolFactoryNetEngine.CutawayBands(0, 0, false, CutawayBandStyleOptions.BandOriginalColor, Color.Red, bandCaption);
					if(cutaway != null)
						cutaway.SetBand(i, newBand);
				}
				if (this.ControlType == ControlTypes.StandardControl)
				{
					CreateActiveSymbol();
				}
				else
				{
					CreateCutaway();
				}
			}
		}
		
		/// <summary>
		/// Makes a preview copy of activeSymbol from its SwtbOnly data, handle, type and category,
		/// with UpdateBandAppearance hooked to its redraw callback. If the data comes back null the
		/// copy is not added, so activeSymbolArray can be shorter than the rows; painting and
		/// restyling skip any row without a copy.
		/// </summary>
		private void CreateActiveSymbol()
		{
			ActiveSymbol tempSymbol = new ActiveSymbol();
			tempSymbol.callbackNotifyRedraw += new ActiveSymbol.NotifyRedrawDelegate(this.UpdateBandAppearance);
			if(activeSymbol != null)
			{
				string symbolData = activeSymbol.GetData("SwtbOnly");
				if(symbolData == null)
					return;
				tempSymbol.SetData(symbolData,"SwtbOnly");
				tempSymbol.SymbolHandle = activeSymbol.SymbolHandle;
				tempSymbol.SymbolType = activeSymbol.SymbolType;
				tempSymbol.CategoryName = activeSymbol.CategoryName;
			}
			activeSymbolArray.Add(tempSymbol);

		}
		
		/// <summary>
		/// Copies tempSymbol's SwtbOnly data, handle, type, category and both sizes onto the edited
		/// symbol. Nothing changes when either symbol is null or the data is null.
		/// </summary>
		public void ChangeSymbolImage(ActiveSymbol tempSymbol)
		{
			if(activeSymbol == null || tempSymbol == null)
				return;
			string symbolData = tempSymbol.GetData("SwtbOnly");
			if(symbolData == null)
				return;
			for (int i = 0; i < activeSymbol.BandCount; ++i)
			{
				activeSymbol.SetData(symbolData,"SwtbOnly");
				activeSymbol.SymbolHandle = tempSymbol.SymbolHandle;
				activeSymbol.SymbolType = tempSymbol.SymbolType;
				activeSymbol.CategoryName = tempSymbol.CategoryName;
			}
			activeSymbol.originalSize = tempSymbol.originalSize;
			activeSymbol.SymbolSize = tempSymbol.SymbolSize;
		}
		
		/// <summary>
		/// Adds a Cutaway preview copy with default settings; ExchangeCutawayBandProperties later
		/// copies the source's level, color and blink settings onto it.
		/// </summary>
		private void CreateCutaway()
		{
			Cutaway tempSymbol = new Cutaway();
			tempSymbol.callbackNotifyRedraw += new Cutaway.NotifyRedrawDelegate(this.UpdateBandAppearance);
			activeSymbolArray.Add(tempSymbol);
		}
		
		/// <summary>
		/// Removes count rows from the end. Each pass works on index BandCount - 1 and ends with
		/// RemoveBand on the edited object, relying on BandCount then dropping by one so that the
		/// next pass reaches the new last row.
		/// </summary>
		private void RemoveBands(int count)
		{
			if (count == 1 && BandCount == 1)
			{
				if(MainPanel.Controls.Contains((Control)BandValueTextList[0]))
				{
					this.MainPanel.Controls.Remove((Control)BandValueTextList[0]);
					this.BandValueTextList.RemoveAt(0);
				}
			}
			
			for (int i = 1; i <= count; ++i)
			{
				if(MainPanel.Controls.Contains((Control)LabelCaptionList[BandCount-1]))
				{
					this.MainPanel.Controls.Remove((Control)LabelCaptionList[BandCount-1]);
					this.LabelCaptionList.RemoveAt(BandCount-1);
				}
				if(MainPanel.Controls.Contains((Control)PreviewPanelList[BandCount-1]))
				{
					this.MainPanel.Controls.Remove((Control)PreviewPanelList[BandCount-1]);
					this.PreviewPanelList.RemoveAt(BandCount-1);
				}
				if(MainPanel.Controls.Contains((Control)StyleComboList[BandCount-1]))
				{
					this.MainPanel.Controls.Remove((Control)StyleComboList[BandCount-1]);
					this.StyleComboList.RemoveAt(BandCount-1);
				}
				
				if(MainPanel.Controls.Contains((Control)ColorButtonList[BandCount-1]))
				{
					this.MainPanel.Controls.Remove((Control)ColorButtonList[BandCount-1]);
					this.ColorButtonList.RemoveAt(BandCount-1);
					// The NetColorButton wrapper is dropped together with its button, so the two
					// lists stay aligned.
					this.NetColorButtonList.RemoveAt(BandCount-1);
				}
				
				// With n bands the boxes run from 0 to n - 2, so box BandCount - 2 is the one
				// belonging to the band that becomes last.
				if(MainPanel.Controls.Contains((Control)BandValueTextList[BandCount-2]))
				{
					this.MainPanel.Controls.Remove((Control)BandValueTextList[BandCount-2]);
					this.BandValueTextList.RemoveAt(BandCount-2);
				}
				
				if(MainPanel.Controls.Contains((Control)DividerList[BandCount-1]))
				{
					this.MainPanel.Controls.Remove((Control)DividerList[BandCount-1]);
					this.DividerList.RemoveAt(BandCount-1);
				}

				if (ControlType == ControlTypes.CutawayControl)
				{
					cutaway.RemoveBand(BandCount-1);
				}
				else if (this.ControlType == ControlTypes.StandardControl)
				{
					activeSymbol.RemoveBand(BandCount-1);
				}
			}
		}
		
		
		/// <summary>
		/// Builds the row for currentControlIndex; the breakpoint box is skipped for the last band,
		/// index newBandCount - 1.
		/// </summary>
		private void CreateOneBandControl()
		{
			CreateLabelCaption();
			CreatePreviewPanel();
			CreateStyleComboBox();
			CreateColorButton();
			if (currentControlIndex != newBandCount - 1)
			{
				CreateBandValueTextbox();
			}

			CreateDivider();
		}

		/// <summary>
		/// The caption comes from the stored band when one exists at this index; otherwise it is
		/// Band followed by the one-based index.
		/// </summary>
		private void CreateLabelCaption()
		{
			
			// Each row is rowHeight (62) pixels below the previous one. For example, with
			// no scroll the caption for index 2 sits at 35 - 10 + 2 * 62 = 149.
			int y = 35 +  this.MainPanel.AutoScrollPosition.Y - verticalGap;
			int x = 16;
			Label LabelCaption = new Label();
			LabelCaptionList.Add(LabelCaption);
			this.MainPanel.Controls.Add(LabelCaption);
			LabelCaption.Size = new System.Drawing.Size(80,16);
			LabelCaption.Location = new System.Drawing.Point(x,y + currentControlIndex * rowHeight);
			string caption = "Band" + (this.currentControlIndex + 1);
			if (this.ControlType == ControlTypes.StandardControl)
			{
				if(this.activeSymbol != null)
				{
					SymbolFactoryNetEngine.Band band = this.activeSymbol.GetBand(this.currentControlIndex);
					if(band != null)
						caption = band.BandCaption;
				}
			}
			else
			{
				if(this.cutaway != null)
				{
					SymbolFactoryNetEngine.CutawayBands band = this.cutaway.GetBand(this.currentControlIndex);
					if(band != null)
						caption = band.BandCaption;

				}

			}
			LabelCaption.Text = caption;

		}	
		
		/// <summary>
		/// Standard previews are 56 by 56 at x 104; cutaway previews are a 20 by 50 strip moved 20
		/// pixels to the right. Paint events go to PreviewPanel_Paint, which draws the matching
		/// preview copy.
		/// </summary>
		private void CreatePreviewPanel()
		{
			// AutoScrollPosition.Y is zero or negative, so adding it keeps rows aligned while the
			// panel is scrolled. At scroll -124, row 2's preview top is 11 - 124 - 10 + 2 * 62 =
			// 1.
			int y = 11 + this.MainPanel.AutoScrollPosition.Y - verticalGap;
			int x = 104;
			Panel PreviewPanel = new Panel();
			PreviewPanel.BorderStyle = BorderStyle.None;
			PreviewPanelList.Add(PreviewPanel);
			this.MainPanel.Controls.Add(PreviewPanel);
			if (ControlType == ControlTypes.StandardControl)
			{
				PreviewPanel.Size = new System.Drawing.Size(56, 56);
				PreviewPanel.Location = new System.Drawing.Point(x, y + currentControlIndex * rowHeight);
			}
			else
			{
				PreviewPanel.Size = new System.Drawing.Size(20, 50);
				PreviewPanel.Location = new System.Drawing.Point(x+20, y + currentControlIndex * rowHeight);
			}
			PreviewPanel.Paint += new PaintEventHandler(PreviewPanel_Paint);
		}

		/// <summary>
		/// The style names come from the comma list for the current mode, and the selected index is
		/// later cast straight to the band style enum.
		/// </summary>
		private void CreateStyleComboBox()
		{
			int y = 27 +  this.MainPanel.AutoScrollPosition.Y - verticalGap;
			int x = 200;
			ComboBox myComboBox = new ComboBox(); 
			StyleComboList.Add(myComboBox);
			this.MainPanel.Controls.Add(myComboBox);
			myComboBox.Size = new System.Drawing.Size(121, 21);
			myComboBox.Location = new System.Drawing.Point(x, y + currentControlIndex * rowHeight);
			myComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			if (ControlType == ControlTypes.StandardControl)
				NetMisc.PopulateCombo(myComboBox, this.FillBandStyleString());
			else
				NetMisc.PopulateCombo(myComboBox, this.FillCutawayBandStyleString());
			// Index 0 is selected before the change handler is attached, so building a row does
			// not fire comboBox_StyleSelectedIndexChanged.
			myComboBox.SelectedIndex = 0;
			myComboBox.SelectedIndexChanged += new EventHandler(this.comboBox_StyleSelectedIndexChanged);
		}
		/// <summary>
		/// Buttons start disabled; EnableControls and the style handler enable them once a style
		/// other than index 0 is chosen. Colors are read back from the NetColorButton wrapper kept
		/// at the same index.
		/// </summary>
		private void CreateColorButton()
		{
			int y =27 ;
			int x = 344;
			int top = y + this.MainPanel.AutoScrollPosition.Y - verticalGap;
			Button myButton = new Button();
			myButton.Enabled = false;
			ColorButtonList.Add(myButton);
			this.MainPanel.Controls.Add(myButton);
			myButton.Size = new System.Drawing.Size(32, 23);
			myButton.Location = new Point(x,  top + currentControlIndex * rowHeight);
			NetColorButton netColorButton = new NetColorButton(myButton);
			netColorButton.Enabled = false;
			netColorButton.ColorChangedEvent += new NetToolKit.NetColorButton.ColorChangedDelegate(this.colorButton_ColorChangedEvent);
			NetColorButtonList.Add(netColorButton);
		}
		/// <summary>
		/// Boxes are positioned by their own list count rather than by currentControlIndex. Box k
		/// sits at 67 - 10 + k * 62, which is 181 for k = 2, just below row 2's caption at 149.
		/// </summary>
		private void CreateBandValueTextbox()
		{
			int y = 67;
			int x = 400;
			int top = y +  this.MainPanel.AutoScrollPosition.Y - verticalGap;

			TextBox BandValueText = new TextBox();
			BandValueTextList.Add(BandValueText);
			this.MainPanel.Controls.Add(BandValueText);
			BandValueText.Size = new System.Drawing.Size(72, 20);
			BandValueText.Location = new Point(x,  top + (BandValueTextList.Count-1) * rowHeight);
			// Starts at 0 until UpdateBandControls loads the stored breakpoint.
			BandValueText.Text = "0";
			BandValueText.TextChanged += new EventHandler(this.textBox_TextChanged);
		}
		private void CreateDiscreteLabel()
		{
		}
		/// <summary>
		/// Divider i sits at 72 - 10 + i * 62, which is 62 for row 0, one pixel above the next
		/// row's preview at 63.
		/// </summary>
		private void CreateDivider()
		{
			int y = 72;
			int x = 16;
			int top = y + this.MainPanel.AutoScrollPosition.Y - verticalGap;
			PictureBox Divider = new PictureBox();
			DividerList.Add(Divider);
			this.MainPanel.Controls.Add(Divider);
			Divider.Size = new System.Drawing.Size(368, 1);
			Divider.Location = new System.Drawing.Point(x,  top + currentControlIndex * rowHeight);
			Divider.BackColor = Color.FromKnownColor(KnownColor.WindowFrame);
		}
		/// <summary>
		/// Analog modes show the breakpoint boxes and enable the rows; DiscreteColorFill hides the
		/// boxes but enables the rows. Any other mode, such as None, hides the boxes and disables
		/// the rows.
		/// </summary>
		private void ChangeModeControls(AnimationModeOptions newMode)
		{
			this.MainPanel.AutoScrollPosition = new Point(this.MainPanel.AutoScrollPosition.X, 0);
			if (newMode == AnimationModeOptions.AnalogColorFill || newMode == AnimationModeOptions.AnalogIntegerColorFill)
			{
				ShowHideDiscreteBands(false);
				ShowHideAnalogBands(true);
				EnableControls(true);
			}
			else if (newMode == AnimationModeOptions.DiscreteColorFill)
			{
				ShowHideAnalogBands(false);
				ShowHideDiscreteBands(true);
				EnableControls(true);
			}
			else
			{
				ShowHideAnalogBands(false);
				ShowHideDiscreteBands(false);
				EnableControls(false);
			}
			
		}

		/// <summary>
		/// Does nothing until all three lists have entries. For each band, the box and style combo
		/// take needToEnable. The color button stays disabled while its combo is at index 0;
		/// otherwise it is shown and takes needToEnable.
		/// </summary>
		private void EnableControls(bool needToEnable)
		{
			if(BandValueTextList == null || NetColorButtonList == null || StyleComboList == null)
				return;
			if(BandValueTextList.Count == 0 || NetColorButtonList.Count == 0 || StyleComboList.Count == 0)
				return;
			for(int i = 0; i < BandCount; ++i)
			{
				if(BandValueTextList.Count > i)
				{
					if(MainPanel.Controls.Contains((Control)BandValueTextList[i]))
					{
						int index = MainPanel.Controls.IndexOf((Control)BandValueTextList[i]);
						MainPanel.Controls[index].Enabled = needToEnable;
					}
				}

				if(ColorButtonList.Count > i && StyleComboList.Count > i)
				{
					if(MainPanel.Controls.Contains((Control)ColorButtonList[i]) && MainPanel.Controls.Contains((Control)StyleComboList[i]))
					{
						int index = MainPanel.Controls.IndexOf((Control)ColorButtonList[i]);
						if(((ComboBox)StyleComboList[i]).SelectedIndex == 0) 	
							MainPanel.Controls[index].Enabled = false;
						else
						{
							MainPanel.Controls[index].Visible = true;
							MainPanel.Controls[index].Enabled = needToEnable;
						}
					}
				}

				if(StyleComboList.Count > i)
				{		
					if(MainPanel.Controls.Contains((Control)StyleComboList[i]))
					{
						int index = MainPanel.Controls.IndexOf((Control)StyleComboList[i]);
						MainPanel.Controls[index].Enabled = needToEnable;
					}
				}
			}
		}

		/// <summary>
		/// Stops at the first band without a box, which in a full set of rows is the last band.
		/// </summary>
		private void ShowHideAnalogBands(bool show)
		{
			if(BandValueTextList == null || BandValueTextList.Count == 0)
				return;
			for (int i = 0; i < BandCount; ++i)
			{
				if(BandValueTextList.Count <= i)
					return;
				if(MainPanel.Controls.Contains((Control)BandValueTextList[i]))
				{
					int index = MainPanel.Controls.IndexOf((Control)BandValueTextList[i]);
					MainPanel.Controls[index].Visible = show;
				}
			}
		}

		private void ShowHideDiscreteBands(bool show)
		{
		}
		
		/// <summary>
		/// Indexes outside the list give Color.Transparent.
		/// </summary>
		public Color GetBandColor(int index)
		{
			if (index >= NetColorButtonList.Count || index < 0)
				return Color.Transparent;
			
			NetColorButton colorButton = (NetColorButton)NetColorButtonList[index];
			if (colorButton == null)
				return Color.Transparent; 
			return colorButton.ButtonColor;
		}
		
		/// <summary>
		/// Returns the selected combo index, or 0 when index is out of range; callers cast the
		/// result to a style enum.
		/// </summary>
		public int GetBandStyle(int index)
		{
			if(index >= StyleComboList.Count || index < 0)
				return 0;
			ComboBox comboBox = (ComboBox)StyleComboList[index];
			if (comboBox == null)
				return 0;
			return comboBox.SelectedIndex;
		}
		
		/// <summary>
		/// Parses the box at index as a base-10 integer. An index out of range, a decimal such as
		/// 2.5, or a value beyond Int32 gives 0.
		/// </summary>
		public int GetAnalogBandValue(int index)
		{
			if (index >= BandValueTextList.Count || index < 0)
				return 0;
			
			TextBox textBox = (TextBox)BandValueTextList[index];
			if (textBox == null)
				return 0;
			try
			{
				return Convert.ToInt32(textBox.Text, 10);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Each name's combo index is cast to BandStyleOptions, so this order must match that
		/// enum's numbering. Index 0, Original, is the case UpdateBandAppearance and EnableControls
		/// treat as unstyled.
		/// </summary>
		public string FillBandStyleString()
		{
			return (
				"Original,Shaded,Solid,Blink Invisible,Blink Shaded,Blink Solid"
				);
		}
		
		/// <summary>
		/// Indexes 0, 1 and 2 here are the cases UpdateBandAppearance treats as original colors, a
		/// changed fill and blinking.
		/// </summary>
		public string FillCutawayBandStyleString()
		{
			return(
				"Original,Change,Blink"
				);
		}

		
		/// <summary>
		/// Comma list of animation mode names for a mode selector.
		/// </summary>
		public string FillAnimationModeString()
		{
			return (
				"None,AnalogColorFill,DiscreteColorFill,AnalogIntegerColorFill"
				);
		}

		
		private void colorButton_ColorChangedEvent(object sender, Color color)
		{
			NetColorButton colorButton = (NetColorButton)sender;
			if (NetColorButtonList.Contains(colorButton))
			{
				int index = NetColorButtonList.IndexOf(colorButton);
			}

		}
		
		/// <summary>
		/// Runs from the style handler, after row-count and construction changes, and as the redraw
		/// callback of every preview copy. It returns at once while stopUpdating is set.
		/// </summary>
		public void UpdateBandAppearance()
		{
			if (this.stopUpdating)
				return;
			try
			{
				//This routine is called when the Style Combo box is
				//selected,The bands appearance is changed
				for (int i = 0; i < BandCount; ++i)
				{
					// A row without a preview copy is not restyled, but ExchangeBandValue still
					// writes it back.
					int bandStyle = GetBandStyle(i);
					if (i < activeSymbolArray.Count && i >= 0)
					{
						if (this.ControlType == ControlTypes.StandardControl)
						{
							((ActiveSymbol)activeSymbolArray[i]).ActiveBlinkMode = this.GetBlinkModeFromBandStyle((BandStyleOptions)bandStyle);
							// Style 0 copies the edited symbol's own fill and blink settings,
							// replacing the blink mode just derived. Other styles branch on that
							// derived blink mode. NoBlink takes the fill mode from the style and
							// the fill color from the button; Invisible keeps the original fill; a
							// Shaded or Solid blink takes the button color as the blink color.
							if(bandStyle == 0)
							{
								((ActiveSymbol)activeSymbolArray[i]).ActiveFillColorMode = this.activeSymbol.ActiveFillColorMode;
								((ActiveSymbol)activeSymbolArray[i]).ActiveFillColor = this.activeSymbol.ActiveFillColor;
								((ActiveSymbol)activeSymbolArray[i]).ActiveBlinkMode = this.activeSymbol.ActiveBlinkMode;
								((ActiveSymbol)activeSymbolArray[i]).BlinkColor = this.activeSymbol.BlinkColor;
							}

							else if (((ActiveSymbol)activeSymbolArray[i]).ActiveBlinkMode == BlinkModeOptions.NoBlink)
							{
								((ActiveSymbol)activeSymbolArray[i]).ActiveFillColorMode = this.GetFillColorModeFromBandStyle((BandStyleOptions)bandStyle);
								((ActiveSymbol)activeSymbolArray[i]).ActiveFillColor = this.GetBandColor(i);
							}
							else if (((ActiveSymbol)activeSymbolArray[i]).ActiveBlinkMode == BlinkModeOptions.Invisible)
							{
								((ActiveSymbol)activeSymbolArray[i]).ActiveFillColorMode = FillColorModeOptions.Original;
							}
							else
							{
								((ActiveSymbol)activeSymbolArray[i]).BlinkColor = this.GetBandColor(i);
							}
						}
						else
						{
							// Style 0 mirrors the edited cutaway's fill, blink color and blink
							// mode. Style 1 fills with the button color and stops blinking. Style
							// 2 keeps the cutaway's fill and blinks in the button color. Any other
							// value leaves the copy unchanged.
							if(bandStyle == 0)
							{
								((Cutaway)activeSymbolArray[i]).ActiveFillColor = cutaway.ActiveFillColor;
								((Cutaway)activeSymbolArray[i]).ActiveBlinkColor = cutaway.BlinkColor;
								((Cutaway)activeSymbolArray[i]).ActiveBlinkMode = cutaway.ActiveBlinkMode;
							}
							else if(bandStyle == 1)
							{
								((Cutaway)activeSymbolArray[i]).ActiveFillColor = this.GetBandColor(i);
								((Cutaway)activeSymbolArray[i]).ActiveBlinkMode = CutawayBlinkModeOptions.CutawayNoBlink;
							}
							else if(bandStyle == 2)
							{
								((Cutaway)activeSymbolArray[i]).ActiveFillColor = cutaway.ActiveFillColor;
								((Cutaway)activeSymbolArray[i]).ActiveBlinkColor = this.GetBandColor(i);
								((Cutaway)activeSymbolArray[i]).ActiveBlinkMode = CutawayBlinkModeOptions.CutawayBlink;
							}

						}
						((Panel)PreviewPanelList[i]).Invalidate();
					}
				}
				// Writes the rows into the edited object's bands. On a bad breakpoint it shows its
				// own message and returns false partway through the bands.
				this.ExchangeBandValue();
			}
			catch (Exception e)
			{
				// Any failure ends up here as a message box. Bands after the failing one are not
				// written.
				MessageBox.Show("Unable to Update Band controls", e.Message);
				return;
			}
		}
		/// <summary>
		/// Only Shaded and Solid change the fill mode; every blink style and any unknown value
		/// keeps the Original fill.
		/// </summary>
		private FillColorModeOptions GetFillColorModeFromBandStyle(BandStyleOptions bandStyle)
		{
			switch(bandStyle)
			{
				case BandStyleOptions.Original:
				case BandStyleOptions.BlinkInvisible:
				case BandStyleOptions.BlinkSolid:
				case BandStyleOptions.BlinkShaded:
					return FillColorModeOptions.Original;
				case BandStyleOptions.Shaded:
					return FillColorModeOptions.Shaded;
				case BandStyleOptions.Solid:
					return FillColorModeOptions.Solid;
				default:
					return FillColorModeOptions.Original;
			}
		}
		
		/// <summary>
		/// Non-blink styles and unknown values give NoBlink; each blink style maps to the blink
		/// mode of the same name.
		/// </summary>
		private BlinkModeOptions GetBlinkModeFromBandStyle(BandStyleOptions bandStyle)
		{
			switch(bandStyle)
			{
				case BandStyleOptions.Original:
				case BandStyleOptions.Shaded:
				case BandStyleOptions.Solid:
					return BlinkModeOptions.NoBlink;
				case BandStyleOptions.BlinkInvisible:
					return BlinkModeOptions.Invisible;
				case BandStyleOptions.BlinkSolid:
					return BlinkModeOptions.Solid;
				case BandStyleOptions.BlinkShaded:
					return BlinkModeOptions.Shaded;
				default:
					return BlinkModeOptions.NoBlink;
			}
		}

		/// <summary>
		/// Draws the preview copy at the panel's row index. A panel no longer in MainPanel, a row
		/// without a copy, and a standard copy with a zero canvas are left blank.
		/// </summary>
		private void PreviewPanel_Paint(object sender, PaintEventArgs e)
		{
			Panel panel = (Panel)sender;
			if (this.PreviewPanelList == null)
				return;
			try
			{
				if(this.MainPanel.Controls.Contains((Control)panel))
				{
					int index = this.PreviewPanelList.IndexOf(panel);
					if (index >= activeSymbolArray.Count || index < 0)
						return;
						
					if (this.ControlType == ControlTypes.CutawayControl)
					{
						Cutaway cutawayTemp = (Cutaway)activeSymbolArray[index];
						CutawayPreview cutawayPreview = new CutawayPreview(panel, ref cutawayTemp);
						cutawayPreview.DrawPreview();
					}
					else
					{
						// Draw the ActiveSymbol Previews
						ActiveSymbol activeTemp = (ActiveSymbol)activeSymbolArray[index];
						if(activeTemp == null || activeTemp.GetCanvasSize() == new Size(0,0))
							return;
						SymbolPreview preview = new SymbolPreview(panel, ref activeTemp);
						preview.DrawPreview();
					}
				}			
			}
			catch (Exception exc)
			{
				MessageBox.Show("Unable to Draw Preview", exc.Message);
				return;
			}
		}
		
		/// <summary>
		/// Fills the first BandCount - 1 boxes from list in order using ToString, and stops as soon
		/// as either the boxes or the list run out.
		/// </summary>
		public void SetAnalogBandValue(ArrayList list)
		{
			if(list == null)
				return;
			for (int i = 0; i < BandCount - 1; ++i)
			{
				if(BandValueTextList.Count == 0 || BandValueTextList.Count <= i)
					break;
				
				if(list.Count <= i)
					return;
				if(MainPanel.Controls.Contains((Control)BandValueTextList[i]))
				{
					int index = MainPanel.Controls.IndexOf((Control)BandValueTextList[i]);
					((TextBox)MainPanel.Controls[index]).Text = list[i].ToString();
				}
			}
		}
		
		/// <summary>
		/// With toPropertyPage true, loads each stored band's color, style and breakpoint into its
		/// row; with false it does nothing. It needs a complete set of rows, because the lists are
		/// indexed directly by band.
		/// </summary>
		private void UpdateBandControls(bool toPropertyPage)
		{
			if(BandValueTextList == null || NetColorButtonList == null || StyleComboList == null)
				return;
			if(BandValueTextList.Count == 0 || NetColorButtonList.Count == 0 || StyleComboList.Count == 0)
				return;

			if (toPropertyPage)
			{
				// Means that we need to update the band Controls with the 
				// data from ActiveSymbol Object
				if (this.ControlType == ControlTypes.CutawayControl)
				{
					for (int i = 0; i < BandCount; ++i)
					{
						SymbolFactoryNetEngine.CutawayBands band = this.cutaway.GetBand(i);
						((NetColorButton)NetColorButtonList[i]).ButtonColor = band.BandColor;
						((ComboBox)StyleComboList[i]).SelectedIndex = (int)band.BandStyle;
						// The last band has no box, so only the first BandCount - 1 breakpoints
						// are shown.
						if (i < BandCount - 1)
						{
							((TextBox)BandValueTextList[i]).Text = ((double)band.BandBreakPoint).ToString();
							// In AnalogIntegerColorFill mode the integer breakpoint replaces the
							// double text; a band holding 2.5 and 2 shows 2.
							if (this.Mode == AnimationModeOptions.AnalogIntegerColorFill)
								((TextBox)BandValueTextList[i]).Text = ((int)band.BandIntBreakPoint).ToString();
						}
					}
				}
				else if (this.ControlType == ControlTypes.StandardControl)
				{
					for (int i = 0; i < BandCount; ++i)
					{
						SymbolFactoryNetEngine.Band band = this.activeSymbol.GetBand(i);
						((NetColorButton)NetColorButtonList[i]).ButtonColor = band.BandColor;
						((ComboBox)StyleComboList[i]).SelectedIndex = (int)band.BandStyle;
						if (i < BandCount - 1)
						{
							((TextBox)BandValueTextList[i]).Text = ((double)band.BandBreakPoint).ToString();
							if (this.Mode == AnimationModeOptions.AnalogIntegerColorFill)
								((TextBox)BandValueTextList[i]).Text = ((int)band.BandIntBreakPoint).ToString();
							if(((TextBox)BandValueTextList[i]).Text == "")
								((TextBox)BandValueTextList[i]).Text = "0";
						}
					}
				}
			}
		}
		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			if (BandValueTextList.Contains(textBox))
			{
				int index = BandValueTextList.IndexOf(textBox);
			}
		}
		
		/// <summary>
		/// Hides the row's color button for style 0, because that style uses the symbol's own
		/// colors. Other styles show the button, enabled only when the edited object's animation
		/// mode is not None. The appearance update runs even when the combo is not found in the
		/// panel.
		/// </summary>
		private void comboBox_StyleSelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			if(this.MainPanel.Controls.Contains(comboBox))
			{
				if (StyleComboList != null)
				{
					if (StyleComboList.Contains(comboBox))
					{
						int index = StyleComboList.IndexOf(comboBox);
						if (ColorButtonList != null && ColorButtonList.Count > index)
						{
							int buttonIndex = this.MainPanel.Controls.IndexOf((Control)ColorButtonList[index]);
							if(comboBox.SelectedIndex == 0) 
								this.MainPanel.Controls[buttonIndex].Visible = false;
							else
							{
								bool noAnimation = false;
								if (this.ControlType == ControlTypes.CutawayControl)
								{
									if(cutaway.AnimationMode == AnimationModeOptions.None)
										noAnimation = true;
								}
								else if (this.ControlType == ControlTypes.StandardControl)
								{
									if(activeSymbol.AnimationMode == AnimationModeOptions.None)
										noAnimation = true;
								}
								if(noAnimation)
								{
									this.MainPanel.Controls[buttonIndex].Visible = true;
									this.MainPanel.Controls[buttonIndex].Enabled = false;
								}
								else
								{
									this.MainPanel.Controls[buttonIndex].Visible = true;
									this.MainPanel.Controls[buttonIndex].Enabled = true;
								}
							}
						}
					}
				}
			}
			this.UpdateBandAppearance();
		}

		
		/// <summary>
		/// Copies the source cutaway's level range, colors, surface, border and blink settings onto
		/// each preview copy, so every preview matches the source apart from its band styling.
		/// Cutaway mode only; copies past BandCount are left alone.
		/// </summary>
		public void ExchangeCutawayBandProperties(Cutaway cutawaySource)
		{
			if(this.activeSymbolArray == null || this.activeSymbolArray.Count == 0)
				return;
			for(int i = 0; i < BandCount; ++i)
			{
				if(activeSymbolArray.Count > i)
				{
					((Cutaway)activeSymbolArray[i]).LevelMax = cutawaySource.LevelMax;
					((Cutaway)activeSymbolArray[i]).Level = cutawaySource.Level;
					((Cutaway)activeSymbolArray[i]).LevelMin = cutawaySource.LevelMin;
					((Cutaway)activeSymbolArray[i]).FillColor = cutawaySource.FillColor;
					((Cutaway)activeSymbolArray[i]).EmptyColor = cutawaySource.EmptyColor;
					((Cutaway)activeSymbolArray[i]).WaterSurface = cutawaySource.WaterSurface;
					((Cutaway)activeSymbolArray[i]).MultiColorFill = cutawaySource.MultiColorFill;
					((Cutaway)activeSymbolArray[i]).BorderType = cutawaySource.BorderType;
					((Cutaway)activeSymbolArray[i]).BlinkMode = cutawaySource.BlinkMode;
					((Cutaway)activeSymbolArray[i]).BlinkSpeed = cutawaySource.BlinkSpeed;
					((Cutaway)activeSymbolArray[i]).BlinkColor = cutawaySource.BlinkColor;
				}
			}				

		}

		/// <summary>
		/// Copies the source symbol's identity, orientation, current fill and blink state, and
		/// sizes onto each preview copy. The framework elements are cloned for each copy instead of
		/// being shared. Standard mode only.
		/// </summary>
		public void ExchangeStandardBandProperties(ActiveSymbol activeSource)
		{
			if(this.activeSymbolArray == null || this.activeSymbolArray.Count == 0)
				return;
			for(int i = 0; i < BandCount; ++i)
			{
				if(activeSymbolArray.Count > i)
				{
					((ActiveSymbol)activeSymbolArray[i]).CategoryName = activeSource.CategoryName;
					((ActiveSymbol)activeSymbolArray[i]).SymbolHandle = activeSource.SymbolHandle;
					((ActiveSymbol)activeSymbolArray[i]).SymbolType = activeSource.SymbolType;
					((ActiveSymbol)activeSymbolArray[i]).Flip = activeSource.Flip;
					((ActiveSymbol)activeSymbolArray[i]).Rotation = activeSource.Rotation;
					((ActiveSymbol)activeSymbolArray[i]).Stretch = activeSource.Stretch;
					((ActiveSymbol)activeSymbolArray[i]).FillColorMode = activeSource.ActiveFillColorMode;
					((ActiveSymbol)activeSymbolArray[i]).FillColor = activeSource.ActiveFillColor;
					((ActiveSymbol)activeSymbolArray[i]).BlinkMode = activeSource.ActiveBlinkMode;
					((ActiveSymbol)activeSymbolArray[i]).BackColor = activeSource.BackColor;
					((ActiveSymbol)activeSymbolArray[i]).BackStyle = activeSource.BackStyle;
					((ActiveSymbol)activeSymbolArray[i]).BlinkSpeed = activeSource.BlinkSpeed;
					((ActiveSymbol)activeSymbolArray[i]).BlinkColor = activeSource.BlinkColor;
					((ActiveSymbol)activeSymbolArray[i]).OriginalFrameworkElement = activeSource.OriginalFrameworkElement.GetClone();
					((ActiveSymbol)activeSymbolArray[i]).CacheFrameworkElement = activeSource.CacheFrameworkElement.GetClone();
					((ActiveSymbol)activeSymbolArray[i]).DisableAnimation = activeSource.DisableAnimation;
					((ActiveSymbol)activeSymbolArray[i]).SymbolSize = activeSource.SymbolSize;
					((ActiveSymbol)activeSymbolArray[i]).originalSize = activeSource.originalSize;
				}
			}
		}
		/// <summary>
		/// Each band is rebuilt from its row's controls and stored at the same index. The last band
		/// keeps a default breakpoint because it has no value box. Returns false when a breakpoint
		/// is not a number.
		/// </summary>
		public bool ExchangeBandValue()
		{
			// In standard mode, a band whose box has focus is skipped entirely, so the value being
			// typed is not parsed mid-edit and that band keeps its stored values. Cutaway mode has
			// no such skip.
			if(this.ControlType == ControlTypes.StandardControl)
			{
				for (int i = 0; i < BandCount; ++i)
				{
					SymbolFactoryNetEngine.Band band = new SymbolFactoryNetEngine.Band();
					if (i < BandCount - 1)
					{
						// See if the Band value is been modified
						if(((TextBox)(BandValueTextList[i])).Focused)
							continue;
						double breakPoint;
						if (!ReadBandBreakPoint(i, out breakPoint))
							return false;
						band.BandBreakPoint = breakPoint;

						// The integer breakpoint truncates toward zero: 2.7 gives 2, and -2.7
						// gives -2.
						band.BandIntBreakPoint = (int)band.BandBreakPoint;

					}
					band.BandColor = ((NetColorButton)NetColorButtonList[i]).ButtonColor;
					// The combo index is cast to the style enum, which relies on the order in
					// FillBandStyleString.
					band.BandStyle = (BandStyleOptions)((ComboBox)StyleComboList[i]).SelectedIndex;
					band.BandCaption = ((Label)LabelCaptionList[i]).Text;
					this.activeSymbol.SetBand(i, band);
				}
			}
			else if(this.ControlType == ControlTypes.CutawayControl)
			{
				for (int i = 0; i < BandCount; ++i)
				{
					SymbolFactoryNetEngine.CutawayBands band = new SymbolFactoryNetEngine.CutawayBands();;
					if (i < BandCount - 1)
					{
						double breakPoint;
						if (!ReadBandBreakPoint(i, out breakPoint))
							return false;
						band.BandBreakPoint = breakPoint;
						band.BandIntBreakPoint = (int)band.BandBreakPoint;

					}
					band.BandColor = ((NetColorButton)NetColorButtonList[i]).ButtonColor;
					// The combo index is cast to CutawayBandStyleOptions, which relies on the
					// order in FillCutawayBandStyleString.
					band.BandStyle = (CutawayBandStyleOptions)((short)((ComboBox)StyleComboList[i]).SelectedIndex);
					band.BandCaption = ((Label)LabelCaptionList[i]).Text;
					this.cutaway.SetBand(i, band);
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the breakpoint box at index; an empty box reads as 0. An invalid value clears and
		/// refocuses its box and returns false, so bands after this index keep their previous
		/// stored values.
		/// </summary>
		private bool ReadBandBreakPoint(int index, out double breakPoint)
		{
			// breakPoint stays 0 on every failing path.
			breakPoint = 0;
			string txt = ((TextBox)BandValueTextList[index]).Text;
			if (txt == "")
				txt = "0";
			try
			{
				breakPoint = Convert.ToDouble(txt);
			}
			catch(Exception)
			{
				((TextBox)BandValueTextList[index]).Focus();
				((TextBox)BandValueTextList[index]).Text = "";
				// Clearing the box fires its TextChanged handler before the message appears.
				MessageBox.Show("Enter Valid band breakpoint");
				return false;
			}
			return true;
		}
		#endregion
	}
}
