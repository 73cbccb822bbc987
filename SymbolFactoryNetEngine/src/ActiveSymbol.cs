/*
 * Adds band-driven colour animation to a Symbol: a list of bands maps an analog double, the public
 * Int16 field or per-band discrete flags to one band, whose style overrides the fill and blink
 * settings just before each draw. The Active* properties hold the resting look, and
 * CalculateDrawingState copies them into the live FillColor, FillColorMode and BlinkMode before
 * applying the chosen band and the blink phase. The shared timer calls TimerNotify, which flips
 * the blink phase and calls callbackNotifyRedraw when a repaint is due. Bands owned by a symbol
 * call TimerNotify themselves when edited, so band changes also reach the redraw callback.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel; 
using System.ComponentModel.Design;

namespace SymbolFactoryNetEngine {
	[Serializable]
	public sealed class ActiveSymbol : Symbol, ICloneable, IDisposable
	{
		/// <summary>
		/// Sizes the AnalogValue array and bounds GetAnalogValue and SetAnalogValue, so only index
		/// 0 exists.
		/// </summary>
		private const int AnalogValuesMax = 1 ;
		private const int AnalogIntValuesMax = 1 ;
		private const int DiscreteValuesMax = 5 ;
		private const short MinimumBandCount = 0 ;
		/// <summary>
		/// The constructor sets BandCount to this, and the setter's per-index default table covers
		/// exactly indices 0 to 6.
		/// </summary>
		private const int DefaultBandCount = 7 ;
		private const BlinkModeOptions DefaultBlinkMode = BlinkModeOptions.NoBlink ;
		private const BlinkSpeedOptions DefaultBlinkSpeed = BlinkSpeedOptions.Medium ;
		/// <summary>
		/// Analog input that CalculateDrawingState reads at index 0 in AnalogColorFill mode.
		/// </summary>
		private double[] AnalogValue ;
		private Int16[] AnalogIntValue ;
		/// <summary>
		/// Input for AnalogIntegerColorFill. As a plain field, writing it sends no redraw
		/// notification; the new value only shows at the next Draw.
		/// </summary>
		public Int16 AnalogIntValue1 ;	

		/// <summary>
		/// Signature of the callback that TimerNotify and SetAnalogValue invoke with no arguments
		/// when the symbol needs repainting.
		/// </summary>
		public delegate void NotifyRedrawDelegate();

		private string analogColorFillModeText = "Enable Analog Color Fill Animations";
		public string AnalogColorFillModeText
		{
			get
			{
				return this.analogColorFillModeText;
			}
			set
			{
				this.analogColorFillModeText = value ;
			}
		}

		private string analogIntegerColorFillModeText = "Enable Analog Integer Color Fill Animations";
		public string AnalogIntegerColorFillModeText
		{
			get
			{
				return this.analogIntegerColorFillModeText;
			}
			set
			{
				this.analogIntegerColorFillModeText = value ;
			}
		}

		private string animationModeCaptionText = "";
		public string AnimationModeCaptionText
		{
			get
			{
				return this.animationModeCaptionText ;
			}
			set
			{
				this.animationModeCaptionText = value ;
			}
		}
		private string discreteColorFillModeText = "Enable Discrete Color Fill Animations";
		public string DiscreteColorFillModeText
		{
			get
			{
				return this.discreteColorFillModeText;
			}
			set
			{
				this.discreteColorFillModeText = value ;
			}
		}

		private Color DefaultBlinkColor = Color.Red ;
		
		/*
		 * notification delegate pointer
		 */
		[NonSerialized]
		public NotifyRedrawDelegate callbackNotifyRedraw = null ;	

		/// <summary>
		/// Static, so every ActiveSymbol shares one timer; each constructor restarts it at 300 and
		/// adds its own TimerNotify to the shared callback list, which Dispose removes again.
		/// </summary>
		[NonSerialized]
		public static NetToolKit.NetTimerDelegate timerDelegate = new NetToolKit.NetTimerDelegate() ;

		/// <summary>
		/// Resting fill colour. CalculateDrawingState copies it back into FillColor on every call,
		/// so a band's colour lasts only until the next calculation.
		/// </summary>
		private Color activeFillColor = Color.DarkGreen ;

		public Color ActiveFillColor
		{
			get
			{
				return this.activeFillColor ;
			}
			set
			{
				if (this.activeFillColor == value) return ;
				this.activeFillColor = value;
			}
		}


		/// <summary>
		/// Resting fill mode, restored into FillColorMode on every calculation in the same way as
		/// ActiveFillColor.
		/// </summary>
		private FillColorModeOptions activeFillColorMode ;
	
		public FillColorModeOptions ActiveFillColorMode
		{
			get
			{
				return this.activeFillColorMode ;
			}
			set
			{
				if (this.activeFillColorMode == value) return ;

				this.activeFillColorMode = value ;
			}
		}

		/// <summary>
		/// Resting blink mode. BlinkMode is overwritten from this on every calculation, and
		/// TimerNotify reads the overwritten BlinkMode, not this one.
		/// </summary>
		private BlinkModeOptions activeBlinkMode = BlinkModeOptions.NoBlink ;
	
		public BlinkModeOptions ActiveBlinkMode
		{
			get
			{
				return this.activeBlinkMode ;
			}
			set
			{
				if (this.activeBlinkMode == value) return ;
				this.activeBlinkMode = value ;		

			}
		}

		/// <summary>
		/// Current blink phase: true means the blink colour or the visible state is shown.
		/// </summary>
		private bool blinkStateOn = true ;
	
		public bool BlinkStateOn
		{
			get
			{
				return this.blinkStateOn ;
			}
			set
			{
				if (this.blinkStateOn == value) return ;
				this.blinkStateOn = value ;

			}
		}

		private bool hideBandCount = false ;
	
		public bool HideBandCount
		{
			get
			{
				return this.hideBandCount ;
			}
			set
			{
				if (this.hideBandCount == value) return ;
				this.hideBandCount = value ;					
			}
		}

		private bool hideAnalogColorFillNotes = false;
		public bool HideAnalogColorFillNotes
		{
			get
			{
				return this.hideAnalogColorFillNotes;
			}
			set
			{
				if (this.hideAnalogColorFillNotes == value ) 
					return ;
				this.hideAnalogColorFillNotes = value ;					
			}
		}

		private bool hideDiscreteColorFillNotes = false;
		public bool HideDiscreteColorFillNotes
		{
			get
			{
				return this.hideDiscreteColorFillNotes;
			}
			set
			{
				if (this.hideDiscreteColorFillNotes == value ) 
					return ;
				this.hideDiscreteColorFillNotes = value ;					
			}
		}

		private bool hideAnalogIntegerColorFillNotes = false;
		public bool HideAnalogIntegerColorFillNotes
		{
			get
			{
				return this.hideAnalogIntegerColorFillNotes;
			}
			set
			{
				if (this.hideAnalogIntegerColorFillNotes == value ) 
					return ;
				this.hideAnalogIntegerColorFillNotes = value ;					
			}
		}

		private BlinkModeOptions blinkMode = BlinkModeOptions.NoBlink ;
	
		public BlinkModeOptions BlinkMode
		{
			get
			{
				return this.blinkMode ;
			}
			set
			{
				if (this.blinkMode  == value) return ;
				this.blinkMode = value ;					
			}
		}

		private BlinkSpeedOptions blinkSpeed = BlinkSpeedOptions.Medium ;
	
		public BlinkSpeedOptions  BlinkSpeed
		{
			get
			{
				return this.blinkSpeed ;
			}
			set
			{
				if (this.blinkSpeed  == value) return ;
				this.blinkSpeed = value ;					
			}
		}
	
		private Color blinkColor = Color.Red ;
	
		public Color BlinkColor
		{
			get
			{
				return this.blinkColor ;
			}
			set
			{
				if (this.blinkColor  == value) return ;
				this.blinkColor = value ;					
			}
		}
	
		private AnimationModeOptions animationMode = AnimationModeOptions.None ;
		public AnimationModeOptions AnimationMode
		{
			get
			{
				return this.animationMode ;
			}
			set
			{
				this.animationMode = value ;					
			}
		}

		/// <summary>
		/// Resizes the band list. Example: going from 0 to 9 bands gives indices 0 to 6 from the
		/// default table and indices 7 and 8 from the default case; going from 7 to 9 gives two
		/// bands from the standard branch.
		/// </summary>
		public short BandCount
		{
			get
			{
				return (short) bands.Count ;
			}
			set
			{
				if (value == this.bands.Count) return ;
				// Negative counts are ignored and leave the bands unchanged.
				if (value < MinimumBandCount) return ;

				Int32 oldBandCount = this.bands.Count ;

				if (oldBandCount > value)
				{
					int removeCount = oldBandCount - value ;

					for (int removeIndex = 0 ; removeIndex < removeCount; removeIndex++)
					{
						// Removes from the end, so the remaining bands keep their indices and
						// settings.
						this.bands.RemoveAt(oldBandCount - 1 - removeIndex ) ;
					}
				}
				else
				{// add bands

					for (int newIndex = oldBandCount ;newIndex < value ; newIndex++)
					{
						// Captions are one-based: index 0 becomes "Band1".
						string bandCaption="Band" ;
						bandCaption += (newIndex + 1).ToString() ;

						// Passed by ref as object so the Band constructor records this symbol as
						// owner; later edits to the band then call this symbol's TimerNotify.
						object symbol = this ;
						Band newBand ;

						// The branch depends on the count before the call, not on newIndex, so
						// growing from below 7 never reaches the standard branch.
						if (oldBandCount >= DefaultBandCount)
						{// use standard parameter
							newBand = new Band (-1, -1, false, BandStyleOptions.Original, Color.Transparent, bandCaption, ref symbol);
						}
						else
						{// use default parameter

							switch (newIndex)
							{
								case 0:
									newBand = new Band(90, 90, false, BandStyleOptions.Original, Color.Red,bandCaption, ref symbol) ;
									break ;												 
								case 1:
									newBand = new Band(80, 80, false, BandStyleOptions.BlinkShaded , Color.Yellow,bandCaption, ref symbol) ;
									break ;												 
								case 2:
									newBand = new Band(70, 70, false, BandStyleOptions.BlinkSolid , Color.Green,bandCaption, ref symbol) ;
									break ;												 
								case 3:												 
									newBand = new Band(50, 50, false, BandStyleOptions.Original, Color.Yellow,bandCaption, ref symbol) ;
									break ;												 
								case 4:												 
									newBand = new Band(30, 30, false, BandStyleOptions.Shaded, Color.Red,bandCaption, ref symbol) ;
									break ;												 
								case 5:												 
									newBand = new Band(20, 20, false, BandStyleOptions.Solid, Color.Yellow,bandCaption, ref symbol) ;
									break ;												 
								case 6:												 
									newBand = new Band(10, 10, false, BandStyleOptions.Original, Color.Red,bandCaption, ref symbol) ;
									break ;												 
								default :															 
									newBand = new Band (-1, -1, false, BandStyleOptions.BlinkShaded, Color.Transparent, bandCaption, ref symbol);
									break;
							}
						}
						bands.Add(newBand)  ;
					}
				}

				// Kept in step with the list, although the getter reads bands.Count directly.
				this.bandCount = (short)bands.Count ;

				this.SetModifiedFlag();
			}
		}

		public string CategoryPath
		{
			get
			{
				return categoryPath ;
			}
			set
			{
				categoryPath = value ;
			}
		}

		private bool disableAnimation = false ;
		public bool DisableAnimation
		{
			get
			{
				return disableAnimation ;
			}
			set
			{
				if (this.disableAnimation == value) return ;
				this.disableAnimation = value ;					
			}
		}
	
		private Int64 visibleAnimationMode = (Int64)VisibleAnimationModeOptions.DefaultVisible ;
		public Int64 VisibleAnimationMode
		{
			get
			{
				return this.visibleAnimationMode ;
			}
			set
			{
				this.visibleAnimationMode = value ;					
			}
		}

		/// <summary>
		/// Set by an owned band when one of its values changes; TimerNotify consumes it, fires a
		/// redraw and clears it.
		/// </summary>
		public bool IsBandValueChanged = false ;
		private BandCollection bands = new BandCollection() ;


		private string[] UserNotes = new string[3] ;

		private string userNote1="" ;
		public string UserNote1
		{
			get
			{
				return userNote1 ;
			}
			set
			{
				if (value == this.userNote1) return ;
				this.userNote1 = value ;
				this.SetModifiedFlag();			
			}
		}
		private string userNote2="";
		public string UserNote2
		{
			get
			{
				return userNote2 ;
			}
			set
			{
				if (value == this.userNote2) return ;
				this.userNote2 = value ;
				this.SetModifiedFlag();						
			}
		}
		private string userNote3="";
		public string UserNote3
		{
			get
			{
				return userNote3 ;
			}
			set
			{
				if (value == this.userNote3) return ;
				this.userNote3 = value ;
				this.SetModifiedFlag();						
			}
		}

		private short bandCount = MinimumBandCount ;
		private string categoryPath="" ;

		/// <summary>
		/// Subscribes to the shared timer first, then builds the seven default bands through the
		/// BandCount setter and takes the base class's current fill as the resting look. The analog
		/// arrays must exist before anything reads them, such as CalculateDrawingState in
		/// AnalogColorFill mode.
		/// </summary>
		public ActiveSymbol ()
		{
			timerDelegate.StartTimer(300);
			timerDelegate.callbackNotifyTimer += new NetToolKit.NetTimerDelegate.NotifyTimerDelegate(this.TimerNotify);

			this.EnableDefaultXamlFile = true ;
			this.DisableAnimation = false ;

			// bands starts empty, so this goes through the add branch and uses the default table
			// for indices 0 to 6.
			this.BandCount = DefaultBandCount ;
			this.AnimationMode = AnimationModeOptions.None ;

			this.VisibleAnimationMode = (Int64)VisibleAnimationModeOptions.DefaultVisible ;
			this.BlinkMode = DefaultBlinkMode ;
			this.BlinkSpeed = DefaultBlinkSpeed ;
			this.BlinkColor = System.Drawing.Color.Red ;

			this.BackColor = System.Drawing.Color.Transparent ;

			this.BlinkStateOn = true ;
			this.DisableAnimation = false ;

			// Copies the fill the base class holds at this point into the Active* fields, which
			// then act as the resting look.
			this.ActiveFillColor = this.FillColor ;
			this.ActiveFillColorMode = this.FillColorMode ;
			this.ActiveBlinkMode = this.BlinkMode ;


			this.AnalogValue = new double[AnalogValuesMax] ;
			this.AnalogIntValue = new Int16[AnalogIntValuesMax];

			this.CalculateDrawingState() ;

			this.Description="First Ctrl";
		}

		/// <summary>
		/// Returns -1 on a null Graphics. With animation disabled it restores the resting look,
		/// stops blinking and draws. In the off phase of an Invisible blink it draws at most the
		/// background and returns 1 without calling the base draw. Otherwise it recalculates the
		/// state and draws.
		/// </summary>
		public override Int16 Draw(System.Drawing.Graphics g , System.Drawing.Rectangle Bounds, bool DrawThumb)
		{
			if (g == null) return (-1) ;

			if (this.DisableAnimation == true)
			{
				// These assignments stay in the base fields, and BlinkMode set to NoBlink keeps
				// the blink logic from changing the look while animation is disabled.
				FillColor = this.ActiveFillColor ;
				FillColorMode = this.ActiveFillColorMode ;
				
				BlinkMode = BlinkModeOptions.NoBlink ;
				BlinkStateOn = true ;

				return base.Draw (g, Bounds, false) ;
			}

			// The off phase of an Invisible blink hides the symbol completely.
			if (this.BlinkMode == BlinkModeOptions.Invisible && this.BlinkStateOn == false )
			{
				// The background is drawn only for a transparent back style; otherwise nothing is
				// painted.
				if (this.BackStyle == BackStyleOptions.Transparent)
				{
					this.DrawBackground(g, Bounds);
				}
				return((Int16) 1) ;

			}

			// Must run before the base draw so the base class paints with the current band's
			// colour and blink state.
			CalculateDrawingState() ;

			// activeSymbol on Band is NonSerialized, so bands that come back through serialization
			// or through SetBand and SetBands would otherwise have no owner to notify.
			SetBandsParent();

			return base.Draw (g, Bounds, false) ;
		}

		private void SetBandsParent()
		{
			ActiveSymbol activeSymbol = this ;

			// traverse bands 
			for(Int16 index = 0 ; index < this.bands.Count  ;index ++)
			{
				this.bands[index].activeSymbol = activeSymbol ;
				this.bands[index].symbolType = 1 ;
			}

		}

		/// <summary>
		/// Resets the live fill and blink settings from the Active* fields, chooses a band for the
		/// current AnimationMode, applies that band's style, and then applies the blink colour
		/// during the on phase.
		/// </summary>
		private void CalculateDrawingState()
		{
			FillColor = this.ActiveFillColor ;
			FillColorMode = this.ActiveFillColorMode ;
			BlinkMode = this.ActiveBlinkMode ;
				
			// -1 means no band. It stays -1 in mode None or when no band matches, and the resting
			// look is kept.
			int bandIndex = -1 ;
				

			if (this.AnimationMode == AnimationModeOptions.AnalogColorFill)
			{
				bandIndex = GetBandFromValue(this.AnalogValue[0]) ;
			}

			if (this.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill)
			{
				bandIndex = GetBandFromValue(this.AnalogIntValue1) ;
			}

			if (this.AnimationMode == AnimationModeOptions.DiscreteColorFill)
			{
				bandIndex = GetBandFromDiscreteValues() ;
			}


			if (bandIndex >= 0)
			{
				// Original keeps the resting fill. Shaded and Solid replace the fill and cancel
				// blinking. The Blink styles only set BlinkColor and BlinkMode.
				switch (bands[bandIndex].BandStyle) 
				{
					case BandStyleOptions.Original :
						// leave as is
						break ;
					case BandStyleOptions.Shaded :
						FillColor = bands[bandIndex].BandColor ;
						FillColorMode = FillColorModeOptions.Shaded ;
						BlinkMode = BlinkModeOptions.NoBlink ;
						break ;
					case BandStyleOptions.Solid :
						FillColor = bands[bandIndex].BandColor ;
						FillColorMode = FillColorModeOptions.Solid;
						BlinkMode = BlinkModeOptions.NoBlink ;
						break ;
					case BandStyleOptions.BlinkInvisible :
						BlinkColor = bands[bandIndex].BandColor ;
						BlinkMode = BlinkModeOptions.Invisible;
						break ;
					case BandStyleOptions.BlinkShaded :
						BlinkColor = bands[bandIndex].BandColor ;
						BlinkMode = BlinkModeOptions.Shaded;
						break ;
					case BandStyleOptions.BlinkSolid : 
						BlinkColor = bands[bandIndex].BandColor ;
						BlinkMode = BlinkModeOptions.Solid;
						break ;

				}
			}
					
			// Blink colours are applied only in the on phase. The off phase keeps the fill from
			// the steps above; the Invisible off phase is handled in Draw.
			if (this.BlinkMode != BlinkModeOptions.NoBlink)
			{
				if (this.BlinkStateOn == true)
				{
					if (this.BlinkMode == BlinkModeOptions.Shaded)
					{
						FillColorMode = FillColorModeOptions.Shaded;
						FillColor = this.BlinkColor ;
					} 
					if (this.BlinkMode == BlinkModeOptions.Solid)
					{
						FillColorMode = FillColorModeOptions.Solid;
						FillColor = this.BlinkColor ;
					} 
				}
			}

		}

		/// <summary>
		/// Bands are expected in descending breakpoint order, and the first band whose breakpoint
		/// is at or below Value wins. With the defaults, 75 fails 90 and 80 and matches 70, giving
		/// index 2, while 5 matches none of the first six and falls to index 6. The last band's
		/// breakpoint is never compared. An empty list yields -1, and so do modes other than the
		/// two analog ones.
		/// </summary>
		public int GetBandFromValue (double Value)
		{
			if (this.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill)
			{
				// Compares the double argument with the band's integer breakpoint.
				for(int index = 0 ; index < this.bands.Count - 1  ;index ++)
				{
					if (Value >= bands[index].BandIntBreakPoint)
					{
						return index ; 
					}

				} 
				return (int) (this.bands.Count - 1);			
			}
			if (this.AnimationMode == AnimationModeOptions.AnalogColorFill) 
			{
				for(int index = 0 ; index < this.bands.Count -1 ;index ++)
					{
						if (Value >= bands[index].BandBreakPoint)
						{
							return index ; 
						}
					}


				return (int) (this.bands.Count - 1 );
			}
			return (-1) ;
		}

		/// <summary>
		/// The lowest index whose DiscreteValue is true wins, so earlier bands take priority; -1 if
		/// none is set.
		/// </summary>
		public int GetBandFromDiscreteValues ()
		{
			for(int index = 0 ; index < this.bands.Count ; index ++)
			{
				if (bands[index].DiscreteValue == true)
				{
					return index ; 
				}
			}

			return -1 ;
		}

		public int GetBandCount()
		{
			return (int) bands.Count ;
		}


		/// <summary>
		/// Out of range returns -1, which cannot be told apart from a stored value of -1.
		/// </summary>
		public double GetAnalogValue(int index)
		{
			if (index >= 0 && index < AnalogValuesMax)
			{
				return this.AnalogValue[index];			
			}
			return (-1) ;
		}
		/// <summary>
		/// Fires the redraw callback only when the new value lands in a different band than the old
		/// one, both found with the current AnimationMode. With the defaults in AnalogColorFill
		/// mode, 85 to 75 moves from band 1 to band 2 and notifies, while 85 to 82 stays in band 1
		/// and does not. In other modes both lookups return -1, so there is no notification.
		/// </summary>
		public void SetAnalogValue(int index, double Value)
		{
			if (index >= 0 && index < AnalogValuesMax)
			{
				if (Value != this.AnalogValue[index])
				{
					int oldBandIndex ;
					int newBandIndex ;
					oldBandIndex = this.GetBandFromValue(this.AnalogValue[index])  ;
					newBandIndex = this.GetBandFromValue(Value) ;

					// Stored whether or not the band changes, so the next Draw uses the new value.
					this.AnalogValue[index] = Value ;
					if (newBandIndex != oldBandIndex)
					{
						// notify for change 
						if (callbackNotifyRedraw != null)
							this.callbackNotifyRedraw() ;
					}
				}
			}
		}

		public bool GetDiscreteValue(int index)
		{
			if (index >= 0 && index < this.bands.Count )
			{
				return this.bands[index].DiscreteValue;
			}
			return (false);
		}
		/// <summary>
		/// The assignment goes through Band.DiscreteValue, which for an owned band sets
		/// IsBandValueChanged and calls TimerNotify, so this leads to the redraw callback.
		/// </summary>
		public void SetDiscreteValue(int index, bool Value)
		{
			if (index >= 0 && index < this.bands.Count )
			{
				if (Value != this.bands[index].DiscreteValue)
				{
					this.bands[index].DiscreteValue = Value;
				}
			}

		}

		/// <summary>
		/// Out of range returns 0, the same as a real breakpoint of 0.
		/// </summary>
		public double GetBandBreakpoint(int index)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				return this.bands[index].BandBreakPoint;
			}
			return (0) ;
		}
		public void SetBandBreakpoint(int index, double Value)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				if (Value != this.bands[index].BandBreakPoint)
				{
					this.bands[index].BandBreakPoint = Value;
				}
			}

		}

		public void SetBandIntBreakpoint(int index, int Value)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				if (Value != this.bands[index].BandIntBreakPoint)
				{
					this.bands[index].BandIntBreakPoint = Value;
				}
			}

		}
		public int GetBandIntBreakpoint(int index)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				return this.bands[index].BandIntBreakPoint;
			}
			return (0) ;
		}

		public void SetBandColor(int index, Color Value)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				if (Value != this.bands[index].BandColor)
				{
					this.bands[index].BandColor = Value;
				}
			}

		}

		public Color GetBandColor(int index)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				return this.bands[index].BandColor;
			}
			return (Color.Transparent) ;
		}

		/// <summary>
		/// Value is the numeric value of a BandStyleOptions member and is cast directly.
		/// </summary>
		public	void SetBandStyle (int index, Int16 Value)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				if (Value != (Int16) this.bands[index].BandStyle)
				{
					this.bands[index].BandStyle = (BandStyleOptions) Value ;
				}
			}

		}

		public Int16 GetBandStyle(int index)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				return (Int16) this.bands[index].BandStyle;
			}
			return (0) ;
		}

		/// <summary>
		/// Runs on every shared timer tick and whenever an owned band changes. The checks are
		/// ordered: first a pending band change triggers a redraw and clears the flag; next,
		/// blinking that stopped in the off phase is forced back on; NoBlink does nothing;
		/// otherwise the phase is recomputed.
		/// </summary>
		public void TimerNotify () 
		{

			if (IsBandValueChanged)
			{
				if (callbackNotifyRedraw != null)
					this.callbackNotifyRedraw();

				IsBandValueChanged = false ;
				return;
			}

			// Without this, a symbol whose blinking stopped during the off phase would stay
			// invisible or off-coloured, because the blink code no longer runs.
			if (this.BlinkMode == BlinkModeOptions.NoBlink
				&& this.BlinkStateOn == false)
			{
				BlinkStateOn = true ;
				if (callbackNotifyRedraw != null)
					this.callbackNotifyRedraw();
				return ;
			}

			if (this.BlinkMode == BlinkModeOptions.NoBlink)
			{
				return ;
			}

			bool previousBlinkState = BlinkStateOn ;

			// The phase comes from the system tick count, so all symbols with the same speed blink
			// together. The enum value is the half-period in ms: with 500, ticks 0 to 499 of every
			// 1000 are on and 500 to 999 are off. The sign bit is dropped, so the count keeps
			// blinking once it wraps.
			BlinkStateOn = ( ( (Environment.TickCount & Int32.MaxValue) % (int)((int)BlinkSpeed*2) ) < (int) BlinkSpeed) ;

			// Redraws only on a phase flip, so ticks within the same half period cost nothing.
			if (BlinkStateOn != previousBlinkState)
			{		
				// notify for change 
				if (callbackNotifyRedraw != null)
					this.callbackNotifyRedraw();
			}
		}


		/// <summary>
		/// An index past the end appends instead: with 7 bands, SetBand(10, b) stores b at index 7.
		/// A null band is dropped by BandCollection, and the new band's owner is set at the next
		/// Draw.
		/// </summary>
		public new void SetBand(int index, Band band)
		{
			if ((bands.Count > 0) &&(bands.Count>index))
				bands[index] = band ;
			else
				bands.Add(band) ;
		}

		/// <summary>
		/// Returns null when the index is at or beyond Count.
		/// </summary>
		public new Band GetBand(int index)
		{
			if ((this.bands != null) && (bands.Count <= index))
			{
				return null ;
			}
			else
				return (Band) bands[index] ;
		}

		/// <summary>
		/// Stores the given collection itself, so later changes through either reference affect
		/// this symbol.
		/// </summary>
		public new void SetBands(BandCollection newBands)
		{
			bands = newBands;
		}

		public new BandCollection GetBands()
		{
				return bands ;
		}

		/// <summary>
		/// Returns true only when a band was actually removed.
		/// </summary>
		public new bool RemoveBand (int index)
		{
			if (index >= 0 && index < this.bands.Count)
			{
				bands.RemoveAt(index);
				return true ;
			}
			return false;
		}

		/// <summary>
		/// Copies every public field except the two callback fields, then every public property, by
		/// reflection, and finally gives dest copies of the bands.
		/// </summary>
		public static void CopyProperties(ActiveSymbol source , ref ActiveSymbol dest) 
		{

			// can we do anything
			if (source == null || dest == null ) return ;

			// use reflection to copy properties
			System.Type sourceType = typeof(ActiveSymbol);
			System.Type destType = typeof(ActiveSymbol);

			System.Reflection.FieldInfo[] sourceFieldInfo =	sourceType.GetFields();
			System.Reflection.FieldInfo[] destFieldInfo =	destType.GetFields();

			if (sourceFieldInfo != null &&	destFieldInfo != null) 
			{
				// Both arrays come from the same type, so the lengths match.
				if (sourceFieldInfo.Length != destFieldInfo.Length) return ;
				// copy fields
				int fieldCount = sourceFieldInfo.Length ;
				for (int fieldIndex = 0; fieldIndex < fieldCount ; fieldIndex ++) 
				{
					if (sourceFieldInfo[fieldIndex].Name != "callbackNotifyRedraw"
						&& sourceFieldInfo[fieldIndex].Name != "timerDelegate"
						&& !destFieldInfo.IsReadOnly) 
					{
						// callbackNotifyRedraw is skipped so the copy does not call the source's
						// redraw target.
						destFieldInfo[fieldIndex].SetValue(dest,	sourceFieldInfo[fieldIndex].GetValue(source)) ;
					}
				}
			}

			// copy properties
			PropertyInfo[] sourcePropertyInfo =	sourceType.GetProperties();
			PropertyInfo[] destPropertyInfo =	destType.GetProperties();

			if (sourcePropertyInfo.Length != destPropertyInfo.Length) return ;

			int propertyCount = sourcePropertyInfo.Length ;
			for (int propertyIndex = 0; propertyIndex < propertyCount ; propertyIndex ++) 
			{
				if (!destPropertyInfo.IsReadOnly) 
				{
					// Goes through the setters, so BandCount on dest trims or extends its bands to
					// the source's count before they are replaced below.
					destPropertyInfo[propertyIndex].SetValue(dest,	sourcePropertyInfo[propertyIndex].GetValue(source,null),	null) ;
				}
			}


			// not obtainable with the above methods; dest gets its own copies of the bands and of
			// the analog value, so neither symbol changes the other's
			dest.bands = new BandCollection();
			object owner = dest;
			foreach (Band band in source.bands)
			{
				// Each copied band is built with dest as owner, so its later edits notify dest and
				// not source.
				dest.bands.Add(new Band(band.BandBreakPoint, band.BandIntBreakPoint, band.DiscreteValue, band.BandStyle, band.BandColor, band.BandCaption, ref owner));
			}
			dest.AnalogValue = (double[]) source.AnalogValue.Clone();

			return ;
		}

		public object Clone()
		{
			// The new instance's constructor already subscribes it to the timer.
			ActiveSymbol destActiveSymbol = new ActiveSymbol();

			if (destActiveSymbol != null)
			{
				CopyProperties (this, ref destActiveSymbol);
			}

			return (object) destActiveSymbol;
		}

		public override void Dispose()
		{
			// The shared timer stops calling this symbol.
			timerDelegate.callbackNotifyTimer -= new NetToolKit.NetTimerDelegate.NotifyTimerDelegate(this.TimerNotify);
			// Runs after the unsubscribe, so the timer has stopped calling this symbol before the
			// base cleanup.
			base.Dispose();
		}

	}
}
