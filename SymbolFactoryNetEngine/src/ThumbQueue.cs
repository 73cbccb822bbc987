using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// Reference:
	/// 1) Queue symbol based on symbol view symbols count
	/// 2) Start timer to redraw the symbols
	/// 3) Use cache array
	/// </summary>
	public class ThumbQueue : IDisposable
	{
		/// <summary>
		/// One bool per symbol index, true while its thumbnail waits to be drawn. ThumbCount is the
		/// number of true entries, and the timer runs while it is above 0.
		/// </summary>
		protected ArrayList QueueList = null;
		protected SymbolView symbolView = null;
		
		/// <summary>
		/// A tick stops once at least 8 thumbnails are counted. Both sides of the search are tried
		/// before the check, so 9 can be counted.
		/// </summary>
		private const int ThumbsPerTimer = 8;           // Draw 8 thumbs each time
		private const int DefaultTimerInterval = 10;		// 10 millisecond interval
		
		private int queueSize = 0;
		private int thumbCount = 0;

		private System.Windows.Forms.Timer timer = null;
		
		/// <summary>
		/// Empty constructor
		/// </summary>
		public ThumbQueue()
		{
			symbolView = null;
			QueueList = null;
			QueueSize = 0;
			ThumbCount = 0;

			// Initialize a timer
			timer = new Timer();
			// The timer takes no interval below 1, so it starts at the one SetQueueBit uses.
			timer.Interval = DefaultTimerInterval;
			timer.Tick += new EventHandler(OnTimerTick);
		}

		/// <summary>
		/// Constructor with symbol view as its parameter
		/// </summary>
		/// <param name="symbolView"></param>
		public ThumbQueue(SymbolView symbolView)
		{
			// No timer is created here; SetQueueBit creates one on the first queued thumbnail.
			this.symbolView = symbolView;
			QueueList = null;
			QueueSize = 0;
			ThumbCount = 0;
		}

		/// <summary>
		/// Property: QueueSize
		/// </summary>
		protected int QueueSize
		{
			get{return this.queueSize;}
			set{this.queueSize = value;}
		}

		/// <summary>
		/// Property: ThumbCount
		/// </summary>
		protected int ThumbCount
		{
			get{return this.thumbCount;}
			set{this.thumbCount = value;}
		}
		
		/// <summary>
		/// Create a new queue for the symbol view
		/// </summary>
		/// <param name="newQueueSize"></param>
		/// <returns></returns>
		public bool CreateNewQueue(int newQueueSize)
		{	
			// Clears pending work and stops the timer before resizing.
			this.DeleteCurrentQueue();

			this.QueueSize = newQueueSize;

			// A size of 0 leaves no list and still succeeds; a negative size resets to 0 and
			// returns false.
			if (this.QueueSize == 0)
			{
				this.QueueList = null;
				return true;
			}
			else if (this.QueueSize > 0)
			{
				// Reset the queue array based on the new queue size
				this.QueueList = new ArrayList(this.QueueSize);
			}
			
			if (this.QueueList != null && this.QueueSize > 0)
			{			
				for(int i=0; i < this.QueueSize; i++)
				{
					this.QueueList.Add(false);
				}	
				
				return true;
			}
			else
			{
				this.QueueSize = 0;
				this.QueueList = null;	
				return false;
			}
		}
		
		/// <summary>
		/// Delete the current queue and stop the timer
		/// </summary>
		public void DeleteCurrentQueue()
		{
			// The timer runs only while something is queued, so it is stopped only then.
			if (this.ThumbCount > 0 && this.timer != null)
			{
				this.timer.Stop();
			}

			if (this.QueueList != null)
			{
				this.QueueList.Clear();
				this.QueueList = null;
			}

			this.QueueSize = 0;
			this.ThumbCount = 0;
		}
		
		/// <summary>
		/// Queue the symbol if it is not queued
		/// </summary>
		/// <param name="index"></param>
		public void QueueThumb(int index)
		{
			// Indices outside the queue, and calls with no queue, are ignored.
			if (index < 0 || index >= this.QueueSize || this.QueueList == null)
			{
				return;
			}
			
			this.SetQueueBit(index);
		}

		/// <summary>
		/// Queue the symbol by setting the symbol in the given index to be true (ready to render)
		/// </summary>
		/// <param name="index"></param>
		protected void SetQueueBit(int index)
		{
			if (index < 0 || index >= this.QueueSize)
			{
				return;
			}

			// Variable to check if the current queue is empty or not
			bool isEmpty = false;

			// Taken before the count changes, so the timer is started only on the move from empty
			// to non-empty.
			if (this.ThumbCount == 0)
			{
				isEmpty = true;
			}

			// Queuing an index that is already queued counts it once.
			if ((bool)this.QueueList[index] == false)
			{
				this.ThumbCount += 1;
			}

			this.QueueList[index] = true;

			// If the queue list is empty, start the timer on
			if (isEmpty == true)
			{
				// The tick handler is hooked once, where the timer is made.
				if (this.timer == null)
				{
					this.timer = new System.Windows.Forms.Timer();
					this.timer.Tick += new EventHandler(this.OnTimerTick);
				}
				this.timer.Interval = DefaultTimerInterval;
				this.timer.Start();
			}
		}

		/// <summary>
		/// Get the value of the symbol in the given index which indicates if the symbol is queued in the queue
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected bool GetQueueBit(int index)
		{
			if (index < 0 || index >= this.QueueSize)
			{
				return false;
			}

			return ((bool)this.QueueList[index]);
		}
		
		/// <summary>
		/// Reset the symbol from the queue by setting the value of the symbol to be false (not queued)
		/// </summary>
		/// <param name="index"></param>
		protected void ResetQueueBit(int index)
		{
			if (index < 0 || index >= this.QueueSize)
			{
				return;
			}

			if ((bool)this.QueueList[index] == true)
			{
				this.ThumbCount -= 1;
			}

			this.QueueList[index] = false;
			
			// Stop the timer when the queue has no more symbol to dispatch
			if (this.ThumbCount == 0)
			{
				// Stopping here ends the ticks once the last queued thumbnail is drawn or dropped.
				this.timer.Stop();
			}
		}

		/// <summary>
		/// Call the DrawSomeThumbs when the timer ticks
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTimerTick(Object sender, EventArgs e)
		{
			if (this.symbolView != null && this.symbolView.SymbolViewCategory != null)
			{
				// Closes any file left open so the open-file check in DrawSomeThumbs does not skip
				// this tick.
				this.symbolView.SymbolViewCategory.CloseFile();				
			}
			
			// Draw some thumbs
			DrawSomeThumbs();
		}

		/// <summary>
		/// Draw Some Thumbs based on the maximum thumbs that can be drawn each time
		/// </summary>
		public void DrawSomeThumbs()
		{
			if (symbolView == null)
			{
				return;
			}

			// With no symbol view category there is nothing to draw; if its file is open then wait
			// until the next timer call to draw
			if (this.symbolView.SymbolViewCategory == null 
				|| this.symbolView.SymbolViewCategory.IsFileOpen())
			{
				return;
			}

			// Return if the symbol category can not be opened
			if (this.symbolView.SymbolViewCategory.OpenFile(FileAccess.Read) == -1)
			{
				return;
			}

			// Reset the total thumbs from the queue to 0 again
			int totalThumbsThisTime = 0;

			// Starting from the selected symbol to find and redraw if the symbol is
			// being queued (ready to be redrawn) till the thumbs cap is hit
			for (int i = this.symbolView.SelectedIndex - 1, j = this.symbolView.SelectedIndex; 
				i >= 0 || j < this.QueueSize; 
				i--, j++)
			{
				// Searches outward from the selection, so thumbnails nearest it are drawn first.
				// With SelectedIndex 10 the order is 10, 9, 11, 8, 12. With no selection (-1), the
				// search runs upward from 0.
				if (j < this.QueueSize && this.GetQueueBit(j) == true)
				{
					totalThumbsThisTime += TryToDrawOne(j);	
				}

				if (i >= 0 && this.GetQueueBit(i) == true)
				{
					totalThumbsThisTime += TryToDrawOne(i);	
				}

				// Terminate the loop when the total thumbs hit the maximum thumbs (cap)
				if (totalThumbsThisTime >= ThumbsPerTimer)
				{	
					break;
				}
			}

			// Close the file
			this.symbolView.SymbolViewCategory.CloseFile();
		}

		/// <summary>
		/// This method is used to check if based on the input index, the symbol is valid.
		/// If it is valid, create a bitmap to display the symbol on.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected int TryToDrawOne(int index)
		{
			try
			{				
				if (index < 0 || index >= this.QueueSize)
				{
					return 0;
				}
			
				if (this.symbolView == null || this.symbolView.SymbolViewCategory == null 
					|| this.symbolView.SymbolViewBaseControl == null)
				{
					return 0;
				}

				if (this.symbolView != null)
				{
					if (!this.symbolView.IsSymbolVisible(index))
					{
						// A thumbnail scrolled out of view is dropped from the queue; a later
						// paint queues it again.
						this.ResetQueueBit(index);
						return 0;
					}
				}
									
				Symbol sym = new Symbol();
					
				if (this.symbolView.SymbolViewCategory.ReadSymbolFromFile(index, ref sym, 
					0xFFFFFFFFL) == -1)
				{
					// A symbol that cannot be read is dropped rather than retried.
					this.ResetQueueBit(index);
					return 0;
				}
				
				string symbolData = sym.Data;
				sym.SetData(symbolData, "SyrozaOnly");
					
				int width = symbolView.SymbolViewBaseControl.Width;
				int height = symbolView.SymbolViewBaseControl.Height;

				if (width == 0 || height == 0)
				{
					// A zero-sized control leaves the entry queued, so it is retried on a later
					// tick.
					return 0;
				}

				// Calculate the thumb full size if possible
				System.Drawing.Size thumbNominalSize 
					= NetToolKit.NetRectangle.NetScaleToSize(symbolView.GetDefaultThumbnailSize(), 
					sym.GetCanvasSize());
					
				// Create a rectangle by dimension and center it based on the boud center
				System.Drawing.Rectangle bound = symbolView.GetBounds(index);
				// The same padded cell that DrawSymbolView tests against the clip rectangle.
				bound.Inflate(-symbolView.Padding, -symbolView.Padding);

				if (bound.Width == 0 || bound.Height == 0)
				{
					return 0;
				}

				// Find the center of the rectangle and centralize the current drawing area
				System.Drawing.Point boundCenter = new Point((bound.Left + bound.Right)/2, 
					(bound.Top + bound.Bottom)/2);
				// The bitmap takes the scaled size, is centred on the cell and is copied unscaled,
				// so it is not stretched to fill the cell.
				System.Drawing.Rectangle centeredDestinationRect 
					= NetToolKit.NetRectangle.CenterRect(new Rectangle(new Point(0,0), 
					thumbNominalSize), boundCenter, true, true);
					
				// Create a new bitmap to store the symbol for drawing
				System.Drawing.Bitmap thumbBitmap 
					= new System.Drawing.Bitmap(centeredDestinationRect.Width, 
					centeredDestinationRect.Height);

				// Create a canvas for the bitmap to draw on
				System.Drawing.Graphics thumbGraphicsObject 
					= Graphics.FromImage(thumbBitmap);

				if (thumbGraphicsObject == null)
				{
					return 0;
				}

				// Draw the symbol through the graphics object created by the bitmap
				sym.DrawThumb(thumbGraphicsObject, thumbBitmap.Size);
					
				// Draw the stored symbol without scalling
				System.Drawing.Graphics controlGraphics 
					= symbolView.SymbolViewBaseControl.CreateGraphics();

				if (controlGraphics == null)
				{
					return 0;
				}

				controlGraphics.DrawImageUnscaled(thumbBitmap, centeredDestinationRect);

				controlGraphics.Dispose();
				thumbGraphicsObject.Dispose();
				thumbBitmap.Dispose();

				// Only a completed draw clears the entry here.
				this.ResetQueueBit(index);
			}
			catch(Exception)
			{
				// A symbol that fails to draw is dropped like one that cannot be read, and is not
				// counted as drawn.
				this.ResetQueueBit(index);
				return 0;
			}

			return 1;
		}

		public void Dispose()
		{
			// Stops and unhooks the timer so no tick runs after disposal.
			if (this.timer != null)
			{
				this.timer.Stop();
				this.timer.Tick -= new EventHandler(this.OnTimerTick);
				this.timer.Dispose();
			}	
		}
	}
}
