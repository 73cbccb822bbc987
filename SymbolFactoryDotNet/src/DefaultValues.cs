/*
 * Holds the starting settings for a banded level display: blink behaviour, seven bands that each
 * have a breakpoint (kept as both a double and an int), a colour and a style, plus level range,
 * fill colours, border and three note strings. The constructor is the only logic and assigns every
 * field, so a fresh instance is fully populated with no further calls needed.
 */
using System.Drawing;

namespace SymbolFactoryDotNet
{

	/// <summary>
	/// Public mutable fields with no validation, so any caller can change a value after
	/// construction.
	/// </summary>
	internal class DefaultValues
	{
        [System.CLSCompliant(false)]
		public AnimationModeOptions DefaultAnimationMode;
		public Color DefaultBlinkColor;
        [System.CLSCompliant(false)]
        public CutawayBlinkModeOptions DefaultBlinkMode;
        [System.CLSCompliant(false)]
        public BlinkSpeedOptions DefaultBlinkSpeed;
		/// <summary>
		/// Defaults descend from band 1 to band 7 (90, 80, 70, 50, 30, 20, 10). The double and int
		/// sets start equal, but nothing here keeps them in step later.
		/// </summary>
		public double DefaultBand1BreakPoint;
		public double DefaultBand2BreakPoint;
		public double DefaultBand3BreakPoint;
		public double DefaultBand4BreakPoint;
		public double DefaultBand5BreakPoint;
		public double DefaultBand6BreakPoint;
		public double DefaultBand7BreakPoint;
		public int DefaultBand1IntBreakPoint;
		public int DefaultBand2IntBreakPoint;
		public int DefaultBand3IntBreakPoint;
		public int DefaultBand4IntBreakPoint;
		public int DefaultBand5IntBreakPoint;
		public int DefaultBand6IntBreakPoint;
		public int DefaultBand7IntBreakPoint;
		/// <summary>
		/// With the defaults, green sits at band 3 (breakpoint 70), yellow at bands 2, 4 and 6, and
		/// red at bands 1, 5 and 7.
		/// </summary>
		public Color DefaultBand1Color;
		public Color DefaultBand2Color;
		public Color DefaultBand3Color;
		public Color DefaultBand4Color;
		public Color DefaultBand5Color;
		public Color DefaultBand6Color;
		public Color DefaultBand7Color;
        [System.CLSCompliant(false)]
        public CutawayBandStyleOptions DefaultBand1Style;
        [System.CLSCompliant(false)]
        public CutawayBandStyleOptions DefaultBand2Style;
        [System.CLSCompliant(false)]
        public CutawayBandStyleOptions DefaultBand3Style;
        [System.CLSCompliant(false)]
        public CutawayBandStyleOptions DefaultBand4Style;
        [System.CLSCompliant(false)]
        public CutawayBandStyleOptions DefaultBand5Style;
        [System.CLSCompliant(false)]
        public CutawayBandStyleOptions DefaultBand6Style;
        [System.CLSCompliant(false)]
        public CutawayBandStyleOptions DefaultBand7Style;
        /// <summary>
        /// Seven matches the seven sets of band fields declared above.
        /// </summary>
        public short DefaultBandCount;
		public bool DefaultDiscreteValue;
        [System.CLSCompliant(false)]
        public BorderTypeOptions DefaultBorderType;
		public Color DefaultEmptyColor;
		public Color DefaultFillColor;
		/// <summary>
		/// The level default of 50 is the midpoint of the default range 0 to 100. The int level is
		/// a short while the bounds are ints.
		/// </summary>
		public double DefaultLevel;
		public short DefaultLevelInt;
		public int DefaultLevelMax;
		public int DefaultLevelMin;
		public bool DefaultMultiFillColor;
		public bool DefaultWaterSurface;
		/// <summary>
		/// Notes start as empty strings rather than null.
		/// </summary>
		public string DefaultUserNote1;
		public string DefaultUserNote2;
		public string DefaultUserNote3;
		/// <summary>
		/// A field added to this class but not assigned here keeps its type default, such as null
		/// for a string.
		/// </summary>
		public DefaultValues()
		{
			this.DefaultAnimationMode = AnimationModeOptions.None;
			this.DefaultBlinkColor = Color.Red;
            this.DefaultBlinkMode = CutawayBlinkModeOptions.CutawayNoBlink;
            this.DefaultBlinkSpeed = BlinkSpeedOptions.Medium;
			this.DefaultBand1BreakPoint = 90D;
			this.DefaultBand2BreakPoint = 80D;
			this.DefaultBand3BreakPoint = 70D;
			this.DefaultBand4BreakPoint = 50D;
			this.DefaultBand5BreakPoint = 30D;
			this.DefaultBand6BreakPoint = 20D;
			this.DefaultBand7BreakPoint = 10D;
			this.DefaultBand1IntBreakPoint = 90;
			this.DefaultBand2IntBreakPoint = 80;
			this.DefaultBand3IntBreakPoint = 70;
			this.DefaultBand4IntBreakPoint = 50;
			this.DefaultBand5IntBreakPoint = 30;
			this.DefaultBand6IntBreakPoint = 20;
			this.DefaultBand7IntBreakPoint = 10;
			this.DefaultBand1Color = Color.Red;
			this.DefaultBand2Color = Color.Yellow;
			this.DefaultBand3Color = Color.Green;
			this.DefaultBand4Color = Color.Yellow;
			this.DefaultBand5Color = Color.Red;
			this.DefaultBand6Color = Color.Yellow;
			this.DefaultBand7Color = Color.Red;
            // Styles follow the colours: the red bands blink, the yellow bands change colour and
            // the green band keeps its original colour.
            this.DefaultBand1Style = CutawayBandStyleOptions.BandBlink;
            this.DefaultBand2Style = CutawayBandStyleOptions.BandChangeColor;
            this.DefaultBand3Style = CutawayBandStyleOptions.BandOriginalColor;
            this.DefaultBand4Style = CutawayBandStyleOptions.BandChangeColor;
            this.DefaultBand5Style = CutawayBandStyleOptions.BandBlink;
            this.DefaultBand6Style = CutawayBandStyleOptions.BandChangeColor;
            this.DefaultBand7Style = CutawayBandStyleOptions.BandBlink;
			this.DefaultBandCount = 7;
			this.DefaultDiscreteValue = false;
            this.DefaultBorderType = BorderTypeOptions.BroderTypeInset;
			// The three-argument FromArgb is fully opaque, so this is dark grey (50, 50, 50) and
			// the fill below is pure blue.
			this.DefaultEmptyColor = Color.FromArgb(50, 50, 50);
			this.DefaultFillColor = Color.FromArgb(0, 0, 255);
			this.DefaultLevel = 50D;
			this.DefaultLevelInt = 50;
			this.DefaultLevelMax = 100;
			this.DefaultLevelMin = 0;
			this.DefaultWaterSurface = true;
			this.DefaultMultiFillColor = false;
			this.DefaultUserNote1 = "";
			this.DefaultUserNote2 = "";
            this.DefaultUserNote3 = "";
		}
	}
}
