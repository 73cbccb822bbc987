/*
 * Draws a level gauge whose fill rises from the bottom of an inset area in proportion to Level
 * between LevelMin and LevelMax, with an empty region above it and a shaded surface strip on top
 * of the fill. Draw first picks the fill and blink colours: it starts from the Active* values and,
 * in colour-fill animation modes, applies the band chosen by the level or by the discrete flags.
 * It then calls ComputePieces to lay out the rectangles and paints the empty area, the fill (as
 * one colour or as per-band strips), the surface and the border. The constructor subscribes each
 * instance to one static timer, whose ticks run TimerNotify to advance the blink phase and request
 * redraws through callbackNotifyRedraw. Most property setters mark the object modified, which
 * invalidates the data cache.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using NetToolKit;
using SymbolFactoryNetEngine;
using System.Drawing.Drawing2D;
namespace SymbolFactoryDotNet
{
    /// <summary>
    /// Holds the settings, the derived layout rectangles and the blink phase of one gauge. Clone
    /// copies these through CopyProperties, and Dispose detaches the instance from the shared
    /// timer.
    /// </summary>
    sealed class Cutaway:ICloneable, IDisposable
    {
        private AnimationModeOptions animationMode = AnimationModeOptions.None;
        /// <summary>
        /// Written only by the BandCount setter; the BandCount getter reads the band list, so the
        /// list is the value that counts.
        /// </summary>
        private short bandCount = 0;
        private Color blinkColor = Color.Red;
        private CutawayBlinkModeOptions blinkMode = CutawayBlinkModeOptions.CutawayNoBlink;
        private BlinkSpeedOptions blinkSpeed = BlinkSpeedOptions.Medium;
        private BorderTypeOptions borderType = BorderTypeOptions.BroderTypeInset;
        private Color emptyColor = Color.FromArgb(50, 50, 50);
        private Color fillColor = Color.FromArgb(0, 0, 255);
        /// <summary>
        /// Defaults place the level halfway through the 0 to 100 range, so the fill covers the
        /// lower half of the inset area.
        /// </summary>
        private double level = 50;
        private short levelInt = 50;
        private double levelMax = 100;
        private double levelMin = 0;
        private bool multiColorFill = false;
        private string userNote1 = "";
        private string userNote2 = "";
        private string userNote3 = "";
        private bool waterSurface = true;
        /// <summary>
        /// Baseline values for Draw: each paint copies ActiveBlinkMode, ActiveBlinkColor and
        /// ActiveFillColor into BlinkMode, BlinkColor and FillColor before any band override, so an
        /// override lasts for one paint only.
        /// </summary>
        private CutawayBlinkModeOptions activeBlinkMode = CutawayBlinkModeOptions.CutawayNoBlink;
           
        /// <summary>
        /// Hold Color.Empty until the constructor copies BlinkColor and FillColor into them.
        /// </summary>
        private Color activeBlinkColor;
        private Color activeFillColor;
        
        /// <summary>
        /// Current blink phase, toggled by TimerNotify; while true and blinking, Draw paints the
        /// fill and the empty area in BlinkColor.
        /// </summary>
        private bool blinkStateOn = true;
        private bool disableAnimation = false;
        /// <summary>
        /// The four layout rectangles are rebuilt by ComputePieces on every Draw and by
        /// GetInvalidRectFromLevelChange.
        /// </summary>
        private RectangleF emptyRectangle = new RectangleF(0, 0, 0, 0);
        private RectangleF fillRectangle = new RectangleF(0, 0, 0, 0);
        private RectangleF insetRectangle = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// A new gauge starts as modified, with its data cache marked invalid.
        /// </summary>
        private bool isModified = true;
        private bool isDataCacheValid = false;
        private long visibleAnimationMode = (long)VisibleAnimationModeOptions.DefaultVisible;
        private RectangleF surfaceRectangle = new RectangleF(0, 0, 0, 0);
        internal string AnalogColorFillModeText = "Enable Analog Color Fill Animations";
        internal string DiscreteColorFillModeText = "Enable Discrete Color Fill Animations";
        internal string AnalogIntegerColorFillModeText = "Enable Analog Integer Color Fill Animations";

        internal string AnimationModeCaptionText = "";
        /// <summary>
        /// These four flags are copied by hand at the end of CopyProperties, because the reflection
        /// pass there only sees public fields.
        /// </summary>
        internal bool HideBandCount = false;
        internal bool HideAnalogColorFillNotes = false;
        internal bool HideDiscreteColorFillNotes = false;
        internal bool HideAnalogIntegerColorFillNotes = false;

        private const Int16 MinimumBandCount = 0;
        private const CutawayBlinkModeOptions DefaultBlinkMode = CutawayBlinkModeOptions.CutawayNoBlink;
        /// <summary>
        /// The BandCount setter gives new bands preset breakpoints and colours only while the list
        /// had fewer than this many bands before it grew.
        /// </summary>
        private const Int32 DefaultBandCount = 7;
        private CutawayBandCollection bands = new CutawayBandCollection();
        /// <summary>
        /// The next timer tick turns this flag into one redraw request and clears it; that tick
        /// does not advance the blink phase.
        /// </summary>
        public Boolean IsBandValueChanged = false;
        
        /// <summary>
        /// The host's redraw hook. When it is null, TimerNotify and DisableAnimation run without
        /// raising a redraw; CopyProperties skips it by name.
        /// </summary>
        public delegate void NotifyRedrawDelegate();
        [NonSerialized]
        public NotifyRedrawDelegate callbackNotifyRedraw = null;
        [NonSerialized]
        [System.CLSCompliantAttribute(false)]
        public static NetTimerDelegate timerDelegate = new NetTimerDelegate();
        /// <summary>
        /// Seeds the Active* values from the configured defaults, then starts the shared timer and
        /// subscribes TimerNotify; Dispose removes that subscription.
        /// </summary>
        public Cutaway()
        {
            
            // Without these copies, the first Draw would overwrite FillColor and BlinkColor with
            // Color.Empty. The ActiveFillColor assignment also sets the modified flag.
            this.ActiveBlinkMode = this.BlinkMode;
            this.ActiveBlinkColor = this.BlinkColor;
            this.ActiveFillColor = this.FillColor;

            // Runs again on every construction against the same static timer.
            timerDelegate.StartTimer(300);
            timerDelegate.callbackNotifyTimer += new NetTimerDelegate.NotifyTimerDelegate(this.TimerNotify);
        }
        #region Properties
         [System.CLSCompliantAttribute(false)]
        public AnimationModeOptions AnimationMode
        {

            get
            {
                return animationMode;
            }
            set
            {
                // An unchanged value returns early, so the modified flag is not raised.
                if (animationMode == value)
                {
                    return;
                }

                // A value outside the enum's defined members is dropped without error, leaving
                // both the mode and the modified flag unchanged.
                if (Enum.IsDefined(animationMode.GetType(), value))
                {
                    animationMode = value;
                    SetModifiedFlag();
                }
               
            }
        }
        
        public Int16 BandCount
        {


            get
            {

                return (Int16)bands.Count ;
            }
            set
            {
                // A negative count is ignored, and the modified flag is not set.
                if (value < 0)
                {
                    return;
                }
                int count = bands.Count;

                if (count > value)
                {

                    //We need to remove some bands
                    int numberOfBandsToRemove = count - value;
                    // Bands are removed from the end. Example: with 7 bands and value 4, indices
                    // 6, 5 and 4 are removed in that order, so indices 0 to 3 survive.
                    for (int i = 0; i < numberOfBandsToRemove; i++)
                    {
                        bands.RemoveAt((count - 1) - i);
                    }
                }
                else
                {
                    //We need to add some bands

                    int startIndex = count;

                    // Appends bands from the current count up to value minus one, naming them from
                    // 1, so index 0 becomes "Band1".
                    for (int i = startIndex; i < value; i++)
                    {
                        string bandName = "Band";
                        bandName = bandName + (i + 1).ToString();
                        CutawayBands band;
                        // The test uses the count taken before growth. Example: growing from 5 to
                        // 8 gives index 5 breakpoint 20, index 6 breakpoint 10, and index 7 a
                        // placeholder with -1 and Transparent. Growing from 7 to 9 gives
                        // placeholders only.
                        if (count < DefaultBandCount)
                        {
                            switch (i)
                            {
                                case 0:
                                     // Arguments are breakpoint, integer breakpoint, discrete
                                     // flag, style, colour and caption, the same order
                                     // CopyProperties uses. The presets descend from 90 to 10,
                                     // which is the order GetBandFromValue's first-match scan
                                     // needs.
                                     band = new CutawayBands(90, 90, false, CutawayBandStyleOptions.BandBlink, Color.Red, bandName);

                                    break;
                                case 1:
                                    band = new CutawayBands(80, 80, false, CutawayBandStyleOptions.BandChangeColor, Color.Yellow, bandName);


                                    break;
                                case 2:
                                     band = new CutawayBands(70, 70, false, CutawayBandStyleOptions.BandOriginalColor, Color.Green, bandName);

                                    break;
                                case 3:
                                     band = new CutawayBands(50, 50, false, CutawayBandStyleOptions.BandChangeColor, Color.Yellow, bandName);

                                    break;
                                case 4:
                                     band = new CutawayBands(30, 30, false, CutawayBandStyleOptions.BandBlink, Color.Red, bandName);

                                    break;
                                case 5:
                                     band = new CutawayBands(20, 20, false, CutawayBandStyleOptions.BandChangeColor, Color.Yellow, bandName);

                                    break;
                                case 6:
                                     band = new CutawayBands(10, 10, false, CutawayBandStyleOptions.BandBlink, Color.Red, bandName);

                                    break;
                                default:
                                     band = new CutawayBands(-1, -1, false, CutawayBandStyleOptions.BandOriginalColor, Color.Transparent, bandName);

                                    break;
                            }
                        }
                        else
                        {
                            band = new CutawayBands(-1, -1, false, CutawayBandStyleOptions.BandOriginalColor, Color.Transparent, bandName);
                        }

                        bands.Add(band);
                    }
                    }

                    // This runs even when the count did not change, so setting the current value
                    // still marks the object modified.
                    bandCount = (Int16)bands.Count;
                SetModifiedFlag();
 
            }

           

           

        }
        public Color BlinkColor
        {
            get
            {
                return blinkColor;
            }
            set
            {
                if (blinkColor == value)
                {
                    return;
                }
                blinkColor = value;
                this.SetModifiedFlag();
            }
        }
        [System.CLSCompliantAttribute(false)]
        public CutawayBlinkModeOptions BlinkMode
        {
            get
            {
                return blinkMode;
            }
          set
            {
                // There is no equality check here, so every assignment sets the modified flag,
                // including the one Draw makes on each paint.
                blinkMode = value;
                this.SetModifiedFlag();
            }
        }
        [System.CLSCompliantAttribute(false)]
        public BlinkSpeedOptions BlinkSpeed
        {
            get
            {
                return blinkSpeed;
            }
            set
            {
                // The integer value of the speed is used by TimerNotify as the blink half-period
                // in tick-count milliseconds.
                blinkSpeed = value;
                this.SetModifiedFlag();
            }
        }
        [System.CLSCompliantAttribute(false)]
        public BorderTypeOptions BorderType
        {
            get
            {
                return borderType;
            }
            set
            {
                // ComputePieces uses the integer value of the border type as the number of pixels
                // to shrink each side of the bounds.
                if (value == borderType)
                {
                    return;
                }
                borderType = value;
                this.SetModifiedFlag();
            }
        }

        public Color EmptyColor
        {
            get
            {
                return emptyColor;
            }
            set
            {
                if (value == emptyColor)
                {
                    return;
                }
                emptyColor = value;
                this.SetModifiedFlag();
            }
        }
        public Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                if (value == fillColor)
                {
                    return;
                }
                fillColor = value;
                this.SetModifiedFlag();
            }
        }
        /// <summary>
        /// The level is not clamped here; ComputePieces maps it as given, so a value past LevelMax
        /// or LevelMin places the fill top outside the inset area.
        /// </summary>
        public double Level
        {
            get
            {
                return level;
            }
            set
            {
                if (value == level)
                {
                    return;
                }
                level = value;
                this.SetModifiedFlag();
            }
        }
        public Int16 LevelInt
        {
            get
            {
                return levelInt;
            }
            set
            {
                if (value == levelInt)
                {
                    return;
                }
                levelInt = value;
                this.SetModifiedFlag();
            }
        }
        /// <summary>
        /// When LevelMax equals LevelMin, GetInsetCoordFromLevel avoids the division and returns
        /// the fill's bottom instead.
        /// </summary>
        public double LevelMax
        {
            get
            {
                return levelMax;
            }
            set
            {
                if (value == levelMax)
                {
                    return;
                }
                levelMax = value;
                this.SetModifiedFlag();
            }
        }
        public double LevelMin
        {
            get
            {
                return levelMin;
            }
            set
            {
                if (value == levelMin)
                {
                    return;
                }
                levelMin = value;
                this.SetModifiedFlag();
            }
        }
        
        public bool MultiColorFill
        {
            get
            {
                return multiColorFill;
            }
            set
            {
                if (value == multiColorFill)
                {
                    return;
                }
                multiColorFill = value;
                this.SetModifiedFlag();
            }
        }
        public string UserNote1
        {
            get
            {
                return userNote1;
            }
            set
            {
                if (value == userNote1)
                {
                    return;
                }
                userNote1 = value;
                this.SetModifiedFlag();
            }
        }
        public string UserNote2
        {
            get
            {
                return userNote2;
            }
            set
            {
                if (value == userNote2)
                {
                    return;
                }
                userNote2 = value;
                this.SetModifiedFlag();
            }
        }
        public string UserNote3
        {
            get
            {
                return userNote3;
            }
            set
            {
                if (value == userNote3)
                {
                    return;
                }
                userNote3 = value;
                this.SetModifiedFlag();
            }
        }
        /// <summary>
        /// When false, ComputePieces collapses the surface to zero height, so DrawSurface paints
        /// nothing.
        /// </summary>
        public bool WaterSurface
        {
            get
            {
                return waterSurface;
            }
            set
            {
                if (value == waterSurface)
                {
                    return;
                }
                waterSurface = value;
                this.SetModifiedFlag();
            }
        }

        //properties we use internally
        [System.CLSCompliantAttribute(false)]
        public CutawayBlinkModeOptions ActiveBlinkMode
        {
            get
            {
                return activeBlinkMode;
            }
            set
            {
                // Undefined values are ignored. Unlike ActiveFillColor, this setter and
                // ActiveBlinkColor's do not set the modified flag.
                if (Enum.IsDefined(activeBlinkMode.GetType(), value))
                {

                    activeBlinkMode = value;
                }
                
            }
        }
         public Color ActiveBlinkColor
        {
            get
            {
                return activeBlinkColor;
            }
            set
            {
                if (activeBlinkColor == value)
                {
                    return;
                }
                activeBlinkColor = value;
           }
        }
        public Color ActiveFillColor
        {
            get
            {
                return activeFillColor;
            }
            set
            {
                if (activeFillColor == value)
                {
                    return;
                }
                activeFillColor = value;
                this.SetModifiedFlag();
            }
        }
        
        public bool BlinkStateOn
        {
            get
            {
                return blinkStateOn;
            }
            set
            {
                blinkStateOn = value;
            }
        }
        public bool DisableAnimation
        {
            get
            {
                return disableAnimation;
            }
            // Requests a redraw on every assignment, even an unchanged one, but does not set the
            // modified flag.
            set
            {
                disableAnimation = value;
                if (this.callbackNotifyRedraw != null)
                {
                    this.callbackNotifyRedraw();
                }
            }
        }
        public RectangleF EmptyRectangle
        {
            get
            {
                return emptyRectangle;
            }
            set
            {
                emptyRectangle = value;
            }
        }
        public RectangleF FillRectangle
        {
            get
            {
                return fillRectangle;
            }
            set
            {
                fillRectangle = value;
            }
        }
        public RectangleF InsetRectangle
        {
            get
            {
                return insetRectangle;
            }
            set
            {
                insetRectangle = value;
            }
        }
        public bool IsModified
        {
            get
            {
                return isModified;
            }
            set
            {
                // Setting false leaves IsDataCacheValid as it is; only SetModifiedFlag(false)
                // marks the cache valid.
                isModified = value;
                if (value)
                    this.IsDataCacheValid = false;
            }

        }

        public bool IsDataCacheValid
        {
            get
            {
                return isDataCacheValid;
            }
            set
            {
                isDataCacheValid = value;
            }

        }
        public long VisibleAnimationMode
        {
            get
            {
                return this.visibleAnimationMode;
            }
            set
            {
                visibleAnimationMode = value;
            }
        }
        public RectangleF SurfaceRectangle
        {
           get
            {
                return surfaceRectangle;
            }
            set
            {
                surfaceRectangle = value;
            }
  
        }
        #endregion
        #region Methods
 
        /// <summary>
        /// Lays the inset, fill, surface and empty rectangles out from the bounds. Example: bounds
        /// 30 by 120 at the origin, no inset, Level 50 in 0 to 100. The fill top is 120 - 60 = 60,
        /// so the fill spans 60 to 120. The surface spans 60 - (int)(120 × 0.07) = 52 to 60, and
        /// the empty area spans 0 to 52.
        /// </summary>
        public void ComputePieces(Rectangle bounds)
        {


            this.InsetRectangle = bounds;
            // Only a positive border value shrinks the area; zero or less leaves the inset equal
            // to the bounds.
            if ((int)this.BorderType  > 0 )
            {

                this.InsetRectangle = RectangleF.Inflate(this.InsetRectangle, -(int)this.BorderType, -(int)this.BorderType);
            }
            this.FillRectangle = this.InsetRectangle;

            this.FillRectangle = RectangleF.FromLTRB(this.FillRectangle.Left,
                this.GetInsetCoordFromLevel(this.Level),
                this.FillRectangle.Right, this.FillRectangle.Bottom);


            // create surface rectangle
            this.SurfaceRectangle = this.InsetRectangle;
            // The surface first spans from the inset top down to the fill top, then keeps only its
            // lowest 7 percent of the inset height, so it sits directly above the fill.
            this.SurfaceRectangle =
                RectangleF.FromLTRB(this.SurfaceRectangle.Left, this.SurfaceRectangle.Top,
                this.SurfaceRectangle.Right, this.FillRectangle.Top);
            this.SurfaceRectangle =
                RectangleF.FromLTRB(this.SurfaceRectangle.Left,
                this.SurfaceRectangle.Bottom - (int)(this.InsetRectangle.Height * 0.07),
                this.SurfaceRectangle.Right, this.SurfaceRectangle.Bottom);

            // Near the maximum level the strip would start above the bounds. Example: at level 100
            // the fill top is 0 and the surface top is -8, which this clamps to 0.
            this.SurfaceRectangle =
                RectangleF.FromLTRB(this.SurfaceRectangle.Left,
                Math.Max(this.SurfaceRectangle.Top, bounds.Top),
                this.SurfaceRectangle.Right, this.SurfaceRectangle.Bottom);

            // don't draw surface when 0 or not water surface
            if ((this.Level - this.LevelMin) < 0.0001 || !this.WaterSurface)
            {
                // Keeps the surface's bottom at the fill top with zero height, so the empty area
                // below reaches down to the fill. The test also holds when Level is below
                // LevelMin.
                this.SurfaceRectangle = RectangleF.FromLTRB(this.SurfaceRectangle.Left,
                    this.SurfaceRectangle.Bottom,
                    this.SurfaceRectangle.Right, this.SurfaceRectangle.Bottom);
            }

            //create empty rectangle
            this.EmptyRectangle = this.InsetRectangle;
            // The empty area ends where the surface begins, so the three regions stack from top to
            // bottom without overlap.
            this.EmptyRectangle =
                RectangleF.FromLTRB(this.EmptyRectangle.Left, this.EmptyRectangle.Top,
                this.SurfaceRectangle.Right, this.SurfaceRectangle.Top);
        }
        
        /// <summary>
        /// Works in a fixed order: reset colours, apply band or discrete overrides, apply
        /// DisableAnimation, choose blink colours, lay out, then paint the empty area, fill,
        /// surface and, if needed, the border. All fills are clipped to invalidRectangle.
        /// </summary>
        public void Draw(Graphics g, Rectangle boundsRectangle,
            Rectangle invalidRectangle)
        {

           
            // Restores the baseline colours, so a band colour chosen in an earlier paint does not
            // carry into this one.
            this.FillColor = this.ActiveFillColor;
            this.BlinkMode = this.ActiveBlinkMode;
            this.BlinkColor = this.ActiveBlinkColor;

            if ((this.AnimationMode == AnimationModeOptions.AnalogColorFill) ||
                (this.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill))
            {
                // Example with the seven preset bands: level 75 fails 90 and 80, then matches 70
                // at index 2, whose original-colour style keeps the active fill. Level 85 matches
                // index 1, which changes the fill to yellow.
                int bandIndex = this.GetBandFromValue(this.Level);

                // A band with BandOriginalColor style matches neither case, so the active colours
                // stay.
                switch ((CutawayBandStyleOptions)this.GetBandStyle(bandIndex))
                {
                    case CutawayBandStyleOptions.BandChangeColor:
                        this.FillColor = this.GetBandColor(bandIndex);
                        break;
                    case CutawayBandStyleOptions.BandBlink:
                        this.BlinkColor = this.GetBandColor(bandIndex);
                        this.BlinkMode = CutawayBlinkModeOptions.CutawayBlink;
                        break;
                }
            }

            if (this.AnimationMode == AnimationModeOptions.DiscreteColorFill)
            {
                // The lowest-indexed band with its discrete flag set wins. A result of -1 means no
                // flag is set, so the active colours are kept.
                int bandIndex = this.GetBandFromDiscreteValues();
                if (bandIndex >= 0)
                {
                    switch ((CutawayBandStyleOptions)this.GetBandStyle(bandIndex))
                    {
                        case CutawayBandStyleOptions.BandChangeColor:
                            this.FillColor = this.GetBandColor(bandIndex);
                            break;
                        case CutawayBandStyleOptions.BandBlink:
                            this.BlinkColor = this.GetBandColor(bandIndex);
                            this.BlinkMode = CutawayBlinkModeOptions.CutawayBlink;
                            break;
                    }
                }
            }
            // Runs after the band overrides so that it beats them. It also leaves BlinkStateOn
            // true on the object, not just for this paint.
            if (this.DisableAnimation)
            {
                this.FillColor = this.ActiveFillColor;
                this.BlinkMode = CutawayBlinkModeOptions.CutawayNoBlink;
                this.BlinkColor = this.ActiveBlinkColor;
                this.BlinkStateOn = true;
            }
            Color tempFillColor = this.FillColor;
            Color tempEmptyColor = this.EmptyColor;
            // During the on phase both the fill and the empty area take the blink colour, so the
            // whole gauge flashes; in the off phase the normal colours show.
            if(this.BlinkMode !=  CutawayBlinkModeOptions.CutawayNoBlink)
            {
                if(this.BlinkStateOn)
                {
                    tempFillColor = this.BlinkColor;
                    tempEmptyColor = this.BlinkColor;
                }
                else
                {
                    tempFillColor = this.FillColor;
                    tempEmptyColor = this.EmptyColor;
                }
            }
            // The layout is rebuilt from the current Level and BorderType on each paint, after the
            // colours are chosen and before anything is filled.
            this.ComputePieces(boundsRectangle);
            RectangleF tempRectangle;
            tempRectangle = this.EmptyRectangle;
            tempRectangle.Intersect(invalidRectangle);
            SolidBrush tempSolidBrush = new SolidBrush(tempEmptyColor);
            g.FillRectangle(tempSolidBrush, tempRectangle);
            tempSolidBrush.Dispose();
            tempSolidBrush = null;
            bool blinkStateIsActive=false;
            if(this.BlinkMode != CutawayBlinkModeOptions.CutawayNoBlink)
            {
                blinkStateIsActive=true;
            }
             // Strips are drawn only for an analog mode with MultiColorFill and more than one
             // band, and not during a blink-on phase. During blink-on the plain fill path paints
             // everything in the blink colour.
             if ((this.MultiColorFill) &&
                ((this.AnimationMode == AnimationModeOptions.AnalogColorFill) ||
                (this.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill)) &&
                (this.BandCount > 1) && !(blinkStateIsActive && this.BlinkStateOn))
            {
                this.DrawMulticolorFill(g, this.GetBandFromValue(this.Level), invalidRectangle);
            }
            else
            {
                tempRectangle = this.fillRectangle;
                tempRectangle =
                    RectangleF.Intersect(tempRectangle, invalidRectangle);
                tempSolidBrush = new SolidBrush(tempFillColor);
                g.FillRectangle(tempSolidBrush, tempRectangle);
                tempSolidBrush.Dispose();
                tempSolidBrush = null;

                // On the single-colour path the surface takes the same colour as the fill,
                // including the blink colour during the on phase.
                this.DrawSurface(g, tempFillColor);
            }

            bool redrawBorder;
            // The border lies outside the inset area, so it is repainted only when the invalid
            // region reaches past the inset on some side.
            if ((invalidRectangle.Left < this.InsetRectangle.Left) ||
                (invalidRectangle.Top < this.InsetRectangle.Top) ||
                (invalidRectangle.Right > this.InsetRectangle.Right) ||
                (invalidRectangle.Bottom > this.InsetRectangle.Bottom))
            {
                redrawBorder = true;
            }
            else
            {
                redrawBorder = false;
            }


            if (redrawBorder)
            {
                // Draws two grey lines on the left and top edges and two white lines on the right
                // and bottom edges, each pair one pixel apart, which gives a sunken edge.
                if (this.BorderType == BorderTypeOptions.BroderTypeInset)
                {
                    Pen pen = new Pen(Color.FromArgb(128, 128, 128), 1);
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Left, boundsRectangle.Bottom), new System.Drawing.Point(boundsRectangle.Left, boundsRectangle.Top));
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Left, boundsRectangle.Top), new System.Drawing.Point(boundsRectangle.Right, boundsRectangle.Top));
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Left + 1, boundsRectangle.Bottom - 1), new System.Drawing.Point(boundsRectangle.Left + 1, boundsRectangle.Top + 1));
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Left + 1, boundsRectangle.Top + 1), new System.Drawing.Point(boundsRectangle.Right - 1, boundsRectangle.Top + 1));
                    pen.Dispose();
                    pen=null;
                     pen = new Pen(Color.White, 1);
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Right - 1, boundsRectangle.Top + 1), new System.Drawing.Point(boundsRectangle.Right - 1, boundsRectangle.Bottom - 1));
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Right - 1, boundsRectangle.Bottom - 1), new System.Drawing.Point(boundsRectangle.Left, boundsRectangle.Bottom - 1));
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Right - 2, boundsRectangle.Top + 2), new System.Drawing.Point(boundsRectangle.Right - 2, boundsRectangle.Bottom - 2));
                    g.DrawLine(pen, new System.Drawing.Point(boundsRectangle.Right - 2, boundsRectangle.Bottom - 2), new System.Drawing.Point(boundsRectangle.Left + 1, boundsRectangle.Bottom - 2));
                    pen.Dispose();
                    pen=null;

                }
                 else if (this.BorderType == BorderTypeOptions.BroderTypeFixedSingle)
                {
                    Pen pen = new Pen(Color.Black, 2);
                    g.DrawRectangle(pen, boundsRectangle);
                    pen.Dispose();
                    pen=null;
                }
            }
        }
        /// <summary>
        /// Splits the inset area into one horizontal strip per band. Each strip is clipped to the
        /// fill and the invalid region and painted in its band colour. The surface is drawn in the
        /// colour of the strip that holds the current level, given as bandIndex.
        /// </summary>
        public void DrawMulticolorFill(Graphics g, int bandIndex,
            Rectangle invalidRectangle)
        {
            int stripIndex;
            ArrayList TopOfBandList = new ArrayList();

            for (stripIndex = 0; stripIndex < this.BandCount; stripIndex++)
            {
                // Every strip starts as the full inset area; the loops below trim its top and
                // bottom.
                TopOfBandList.Add(this.InsetRectangle);
            }
            int top;

            if (this.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill)
            {
                for (stripIndex = 1; stripIndex < this.BandCount; stripIndex++)
                {
                    // Strip i begins at the level of band i-1's breakpoint, because band i-1
                    // covers values at and above that breakpoint. Example: with an inset spanning
                    // 0 to 120 for levels 0 to 100, breakpoint 90 puts strip 1's top at 12 and
                    // breakpoint 80 puts strip 2's top at 24.
                    top = this.GetInsetCoordFromLevel(this.GetBandIntBreakpoint(stripIndex-1));
                    TopOfBandList[stripIndex] = RectangleF.FromLTRB(
                        ((RectangleF)TopOfBandList[stripIndex]).Left, top,
                        ((RectangleF)TopOfBandList[stripIndex]).Right,
                        ((RectangleF)TopOfBandList[stripIndex]).Bottom);
                }
            }
            else
            {
                for (stripIndex = 1; stripIndex < this.BandCount; stripIndex++)
                {
                    top = this.GetInsetCoordFromLevel(this.GetBandBreakpoint(stripIndex-1));
                    TopOfBandList[stripIndex] = RectangleF.FromLTRB(
                        ((RectangleF)TopOfBandList[stripIndex]).Left,
                        top,
                        ((RectangleF)TopOfBandList[stripIndex]).Right,
                        ((RectangleF)TopOfBandList[stripIndex]).Bottom);
                }
            }

            // Each strip then ends where the next one starts. Strip 0 keeps the inset top and the
            // last strip keeps the inset bottom, so together they tile the area.
            for (stripIndex = 0; stripIndex < this.BandCount - 1; stripIndex++)
            {
                TopOfBandList[stripIndex] = RectangleF.FromLTRB(
                    ((RectangleF)TopOfBandList[stripIndex]).Left,
                    ((RectangleF)TopOfBandList[stripIndex]).Top,
                    ((RectangleF)TopOfBandList[stripIndex]).Right,
                    ((RectangleF)TopOfBandList[stripIndex + 1]).Top);
            }

            for (stripIndex = 0; stripIndex < this.BandCount; stripIndex++)
            {
                // This local shadows the property; the intersection uses the field, so each strip
                // shows only its part below the current fill top.
                RectangleF FillRectangle = (RectangleF)TopOfBandList[stripIndex];
                FillRectangle = RectangleF.Intersect
                    (FillRectangle, this.fillRectangle);
                FillRectangle = RectangleF.Intersect(FillRectangle, invalidRectangle);

                // Starts from ActiveFillColor rather than FillColor, so a change-colour override
                // Draw applied for the current band does not tint strips whose style is
                // BandOriginalColor.
                Color fillColor = this.ActiveFillColor;
                if (this.GetBandStyle(stripIndex) != (Int16)CutawayBandStyleOptions.BandOriginalColor)
                {
                    fillColor = this.GetBandColor(stripIndex);
                }

                SolidBrush fillBrush = new SolidBrush(fillColor);

                g.FillRectangle(fillBrush, FillRectangle);
                fillBrush.Dispose();

                if (stripIndex == bandIndex)
                {
                    this.DrawSurface(g, fillColor);
                }
            }
        }
        /// <summary>
        /// Paints the surface strip as a gradient between a darker shade (-60) and a lighter shade
        /// (+40) of the given colour. It does nothing when ComputePieces left the strip with zero
        /// height.
        /// </summary>
        public void DrawSurface(Graphics g, Color surfaceColor)
        {
            Color lightColor;
            Color darkColor;
            if (this.SurfaceRectangle.Height > 0)
            {

                lightColor=NetColor.GetAdjustColorBrightness(surfaceColor,40);
                darkColor = NetColor.GetAdjustColorBrightness(surfaceColor,-60);
                NetColor.DrawGradientRectangle(g, this.SurfaceRectangle, true, (int)10, darkColor, lightColor);
            }
        }
        public double GetBandBreakpoint(Int32 index)
        {
            // An out-of-range index reads as breakpoint 0.
            if ((index < 0) || (index >= bands.Count))
            {
                return 0;
            }

            return bands[index].BandBreakPoint;
        }
        /// <summary>
        /// Band setters change the band in place without calling SetModifiedFlag;
        /// IsBandValueChanged is the separate flag that the timer turns into a redraw.
        /// </summary>
        public void SetBandBreakpoint(Int32 index, double Value)
        {
            if ((index < 0) || (index >= bands.Count))
            {
                return;
            }
            if (Value == bands[index].BandBreakPoint)
            {
                return;
            }
            bands[index].BandBreakPoint = Value;


        }
        public bool GetDiscreteValue(Int32 index)
        {
            if ((index < 0) || (index >= bands.Count))
            {
                return false;
            }
            return bands[index].DiscreteValue;
        }
        public void SetDiscreteValue(Int32 index, bool Value)
        {
            if ((index < 0) || (index >= bands.Count))
            {
                return;
            }

            if (Value == bands[index].DiscreteValue)
            {
                return;
            }
            
            bands[index].DiscreteValue = Value;
        }
         /// <summary>
         /// Returns the stored band object itself, so changing it changes this gauge. An index at
         /// or past Count gives null.
         /// </summary>
         [System.CLSCompliantAttribute(false)]
        public CutawayBands GetBand(Int32 index)
        {
            if ((bands!= null) && (bands.Count <= index) )
            {
                return null;
            }

            return bands[index];
        }
        [System.CLSCompliantAttribute(false)]
        public void SetBand(Int32 index, CutawayBands band)
        {
            // An index inside the list replaces that band. An index at or past Count appends
            // instead. Example: with 3 bands, SetBand(7, b) puts b at index 3.
            if ((bands.Count > 0) && (bands.Count > index) )
            {
                
               bands[index]=band;
            }
            else
            {
              bands.Add(band);  
            }
           
        }
        [System.CLSCompliantAttribute(false)]
        public void SetBands(CutawayBandCollection newBands)
        {
           bands = newBands;
        }
        [System.CLSCompliantAttribute(false)]
        public CutawayBandCollection GetBands()
        {
            return bands;
        }
        public Boolean RemoveBand(Int32 index)
        {
            // Returns false and leaves the list unchanged for an out-of-range index.
            if ((index < 0) || (index >= bands.Count))
            {
                return false;
            }
            else
            {
                bands.RemoveAt(index);
                return true;
            }
        }

        public void SetBandColor(Int32 index, Color Value)
        {
            if ((index < 0) || (index >= bands.Count))
            {
                return;
            }

            if (Value == bands[index].BandColor)
            {
                return;
            }
            
            bands[index].BandColor = Value;
        }
        public Color GetBandColor(Int32 index)
        {
            // Out-of-range indexes, such as -1 from an empty band list, read as Color.Transparent.
            if ((index < 0) || (index >= bands.Count))
            {
                return Color.Transparent;
            }


            return bands[index].BandColor;
        }
        public Int32 GetBandIntBreakpoint(Int32 index)
        {
            if ((index < 0) || (index >= bands.Count))
            {
                return 0;
            }
            return bands[index].BandIntBreakPoint;
        }
        public void SetBandIntBreakpoint(Int32 index, Int32 Value)
        {
            if ((index < 0) || (index >= bands.Count))
            {
                return;
            }

            if (Value == bands[index].BandIntBreakPoint)
            {
                return;
            }
            
            bands[index].BandIntBreakPoint = Value;
        }

        
        public void SetBandStyle(Int32 index, Int16 Value)
        {
            if ((index < 0) || (index >= bands.Count))
            {
                return;
            }
            // The comparison is on the raw short value. A value the enum does not define is stored
            // as BandOriginalColor instead.
            if (Value == (Int16)bands[index].BandStyle)
            {
                return;
            }
            CutawayBandStyleOptions tempEnum = CutawayBandStyleOptions.BandOriginalColor;
            if (Enum.IsDefined(tempEnum.GetType(), Value))
            {
                bands[index].BandStyle = (CutawayBandStyleOptions)Value;
            }
            else
            {
                bands[index].BandStyle = CutawayBandStyleOptions.BandOriginalColor;
            }

        }
        public Int16 GetBandStyle(Int32 index)
        {
            // Out-of-range indexes read as style 0, which Draw casts back to
            // CutawayBandStyleOptions.
            if ((index < 0) || (index >= bands.Count))
            {
                return 0;
            }

            return (Int16)bands[index].BandStyle;
        }

        /// <summary>
        /// Maps a level linearly: LevelMin maps to the inset bottom and LevelMax to the inset top.
        /// Example: an inset from 10 to 110 with range 0 to 200 and level 50 gives fraction 0.25,
        /// so the result is 110 - 25 = 85. Both terms are truncated to int.
        /// </summary>
        public Int32 GetInsetCoordFromLevel(double levelValue)
        {
            if (this.LevelMax == this.LevelMin)
            {
                // Equal limits would divide by zero, so the fill's current bottom is returned
                // instead.
                return (int)this.FillRectangle.Bottom;
            }

            double fraction = (levelValue - this.LevelMin) / (this.LevelMax - this.LevelMin);
            return (int)InsetRectangle.Bottom - (int)(this.InsetRectangle.Height * fraction);
        }

        public void SetModifiedFlag()
        {
            this.SetModifiedFlag(true);
        }
        /// <summary>
        /// Passing false marks the cache valid; passing true clears it, which the IsModified setter
        /// also does.
        /// </summary>
        public  void SetModifiedFlag(bool modified)
        {
            this.IsModified = modified;
            if (modified)
            {
                IsDataCacheValid = false;
            }
            else
            {
                IsDataCacheValid = true;
            }
        }

         /// <summary>
         /// Returns the area a level change needs repainted. In analog modes, a move into another
         /// band returns the whole client rectangle, since colours may change. Otherwise it spans
         /// both surface strips with 1 pixel of margin. As a side effect, Level and the layout are
         /// left at the new level.
         /// </summary>
         public  RectangleF GetInvalidRectFromLevelChange(Rectangle clientRectangle,
            double oldLevel, double newLevel)
        {

            if ((this.AnimationMode == AnimationModeOptions.AnalogColorFill) ||
            (this.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill))
            {
                if (this.GetBandFromValue(newLevel) !=
                    this.GetBandFromValue(oldLevel))
                {
                    return clientRectangle;
                }
            }

            // Lays out at the old level only to capture where its surface was.
            this.Level = NetMisc.NetClamp(oldLevel, this.LevelMin, this.LevelMax);
            this.ComputePieces(clientRectangle);
            
            RectangleF invalidRect = this.SurfaceRectangle;

            this.Level = NetMisc.NetClamp(newLevel, this.LevelMin, this.LevelMax);
            this.ComputePieces(clientRectangle);
            // Example: client 30 by 120, range 0 to 100, old level 50 and new level 60. The old
            // surface spans 52 to 60 and the new one 40 to 48, so the result spans 39 to 61 across
            // the full width.
            invalidRect = RectangleF.FromLTRB(
                invalidRect.Left, Math.Min(invalidRect.Top - 1, this.SurfaceRectangle.Top - 1),
                invalidRect.Right, Math.Max(invalidRect.Bottom + 1, this.SurfaceRectangle.Bottom + 1));

            return invalidRect;
        }
        
         /// <summary>
         /// Returns the first of bands 0 to Count-2 whose breakpoint is at or below the value, and
         /// otherwise the last band. Breakpoints must therefore descend. Example: with the presets,
         /// level 5 matches none and returns 6. An empty list returns -1, and a single band returns
         /// 0.
         /// </summary>
         public Int32 GetBandFromValue(double Value)
        {
            // The integer colour-fill mode compares the same value with each band's integer
            // breakpoint instead.
            if (this.AnimationMode == AnimationModeOptions.AnalogIntegerColorFill)
            {
                for (int bandIndex = 0; bandIndex < this.BandCount - 1; bandIndex++)
                {
                    if (Value >= this.GetBandIntBreakpoint(bandIndex))
                    {
                        return bandIndex;
                    }
                }
            }
            else
            {
                for (int bandIndex = 0; bandIndex < this.BandCount - 1; bandIndex++)
                {
                    if (Value >= this.GetBandBreakpoint(bandIndex))
                    {
                        return bandIndex;
                    }
                }
            }
            return this.BandCount - 1;
        }
         public Int32 GetBandFromDiscreteValues()
        {
            for (Int32 bandIndex = 0; bandIndex < this.BandCount; bandIndex++)
            {
                if (this.GetDiscreteValue(bandIndex))
                {
                    return bandIndex;
                }
            }
            return -1;
        }
         /// <summary>
         /// Checks the state in priority order. A pending band change gets one redraw. A
         /// non-blinking gauge left in the off phase is turned back on and redrawn once. Otherwise,
         /// while blinking, the phase is recomputed and a redraw is requested only when it flips.
         /// </summary>
         public void TimerNotify()
        {
            if (IsBandValueChanged==true)
            {
                if (this.callbackNotifyRedraw != null)
                {
                    this.callbackNotifyRedraw();
                }
                IsBandValueChanged = false;
            }
            else
            {
                // BlinkMode here is the value last written by Draw, so a band that forces blinking
                // keeps the timer toggling until a paint clears it.
                if ((this.BlinkMode == CutawayBlinkModeOptions.CutawayNoBlink) &&
                    (this.BlinkStateOn == false))
                {
                    this.BlinkStateOn = true;
                    if (this.callbackNotifyRedraw != null)
                    {
                        this.callbackNotifyRedraw();
                    }
                }
                else if (this.BlinkMode == CutawayBlinkModeOptions.CutawayNoBlink)
                {
                    return;
                }
                else
                {
                    bool originalBlinkStateOn = this.BlinkStateOn;
                    // The blink speed's integer value is the half period in milliseconds, taken
                    // from the system tick count. Example: with 500, the phase is on while
                    // TickCount % 1000 is below 500. All instances at the same speed blink in
                    // step. The sign bit is dropped, so the count keeps blinking once it wraps.
                    this.BlinkStateOn = ((Environment.TickCount & Int32.MaxValue) % ((int)this.BlinkSpeed * 2L)) < (int)this.BlinkSpeed;
                    if ((this.BlinkStateOn != originalBlinkStateOn) &&
                    (this.callbackNotifyRedraw != null))
                    {
                        this.callbackNotifyRedraw();
                    }
                }
            }


        }
        /// <summary>
        /// Copies state from source into dest. It first copies public fields other than the
        /// callback and the timer, then every public property through its setter, then gives dest
        /// its own band list and the four internal hide flags. If either argument is null, nothing
        /// is copied.
        /// </summary>
        public static void CopyProperties(Cutaway source, ref Cutaway dest)
        {
            if ((source == null) || (dest == null))
            {
                return;
            }

            FieldInfo[] fiSource = source.GetType().GetFields();
            FieldInfo[] fiDestination = dest.GetType().GetFields();

            if ((fiSource != null) && (fiDestination != null))
            {
                // Both arguments are Cutaway, a sealed class, so the lengths match and the copy
                // continues.
                if (fiSource.Length != fiDestination.Length)
                {
                    return;
                }

                for (int fieldIndex = 0; fieldIndex < fiSource.Length; fieldIndex++)
                {
                    if ((fiSource[fieldIndex].Name != "callbackNotifyRedraw")
                        && (fiSource[fieldIndex].Name != "timerDelegate"))
                    {
                        if (!fiDestination.IsReadOnly)
                        {
                            fiDestination[fieldIndex].SetValue(dest, fiSource[fieldIndex].GetValue(source));
                        }
                    }
                }
            }

            // Copying goes through the setters, so the modified flag is raised as values change,
            // and assigning BandCount resizes dest's own list with preset bands. The band copy
            // below then replaces that list.
            PropertyInfo[] piSource = source.GetType().GetProperties();
            PropertyInfo[] piDestination = dest.GetType().GetProperties();

            if (piSource.Length != piDestination.Length)
            {
                return;
            }

            for (int propertyIndex = 0; propertyIndex < piSource.Length; propertyIndex++)
            {
                if (!piDestination.IsReadOnly)
                {
                    piDestination[propertyIndex].SetValue(dest, piSource[propertyIndex].GetValue(source, null), null);
                }
            }

            // The destination gets copies of the source's bands, so neither changes the other's.
            dest.bands = new CutawayBandCollection();
            foreach (CutawayBands band in source.bands)
            {
                dest.bands.Add(new CutawayBands(band.BandBreakPoint, band.BandIntBreakPoint, band.DiscreteValue, band.BandStyle, band.BandColor, band.BandCaption));
            }
            dest.HideBandCount = source.HideBandCount;
            dest.HideAnalogColorFillNotes = source.HideAnalogColorFillNotes;
            dest.HideDiscreteColorFillNotes = source.HideDiscreteColorFillNotes;
            dest.HideAnalogIntegerColorFillNotes = source.HideAnalogIntegerColorFillNotes;
        }

        public String BandStyleString()
        {
            return "OriginalColor,ChangeColor,Blink";
        }
        public String BlinkModeString()
        {
            return "NoBlink,Blink";
        }
        public String BlinkSpeedString()
        {
            return "Fast,Medium,Slow";
        }
        public String BorderTypeString()
        {
            return "None,Fixed Single,Inset";
        }
        /// <summary>
        /// Default control size: 30 wide by 120 high.
        /// </summary>
        public System.Drawing.Size GetDefaultSize()
        {
            return new System.Drawing.Size(30, 120);
        }

        public void OnTimerNotify()
        {
        }
 
 
        /// <summary>
        /// The clone gets its own bands, but not the redraw callback, which CopyProperties skips;
        /// until the host assigns one, its timer ticks request no redraw.
        /// </summary>
        public object Clone()
        {
            Cutaway retValue = new Cutaway();
            if (retValue != null)
            {
                // The clone's constructor has already added its TimerNotify handler.
                Cutaway.CopyProperties(this, ref retValue);
            }
            return retValue;
        }

        public void Dispose()
        {   
            // The shared timer stops calling this instance.
            timerDelegate.callbackNotifyTimer -= new NetTimerDelegate.NotifyTimerDelegate(this.TimerNotify);
            // Clearing empties the collection object this gauge holds, which is the same object as
            // any collection passed to SetBands.
            if (bands != null)
            {
                bands.Clear();
            }
        }
       #endregion
    }

}
