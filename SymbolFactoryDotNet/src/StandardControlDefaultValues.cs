/*
 * Keeps one default for each control setting in a private field and exposes it through a property.
 * StandardControl reads these for band breakpoints, colors, band count, blink color and user notes
 * while it has no symbol, and also reads the band colors when resetting a band or when a band is
 * missing. Breakpoints, band colors and user notes have no setters, so within this class only
 * Reset changes them. The other values can also be assigned directly, and each later Reset puts
 * them back.
 */
using System;

using System.Drawing ;
using NetToolKit ;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// Fallback values the StandardControl reports while it has no ActiveSymbol. The constructor
	/// calls Reset, so every field starts with its default.
	/// </summary>
	[PreEmptive.Attributes.Feature("DefaultValues")]
	public class StandardControlDefaultValues
	{
		public StandardControlDefaultValues()
		{
			Reset();
		}

		private FillColorModeOptions defaultColorFillMode;
		/// <summary>
		/// Reset sets the band breakpoints to 90, 80, 70 and 50, so they fall from band 1 to band
		/// 4, and the integer breakpoints below are derived from them.
		/// </summary>
		private double defaultBand1BreakPoint_ ;
		private double defaultBand2BreakPoint_ ;
		private double defaultBand3BreakPoint_ ;
		private double defaultBand4BreakPoint_ ;
		private int defaultBand1IntBreakPoint_ ;
		private int defaultBand2IntBreakPoint_ ;
		private int defaultBand3IntBreakPoint_ ;
		private int defaultBand4IntBreakPoint_ ;
		private Color defaultBand1Color_ ;
		private Color defaultBand2Color_ ;
		private Color defaultBand3Color_ ;
		private Color defaultBand4Color_ ;
		private Color defaultBand5Color_ ;
		private BandStyleOptions defaultBand1Style;
		private BandStyleOptions defaultBand2Style;
		private BandStyleOptions defaultBand3Style;
		private BandStyleOptions defaultBand4Style;
		private BandStyleOptions defaultBand5Style;
		private short defaultBandCount;
		private BlinkModeOptions defaultBlinkMode;
		private Color defaultBlinkColor;
		private string defaultUserNote1;
		private string defaultUserNote2;
		private string defaultUserNote3;
		/// <summary>
		/// Holds three animation mode values combined with bitwise OR, so it stands for a set of
		/// modes rather than one mode.
		/// </summary>
		private long defaultVisibleAnimation;

		public FillColorModeOptions DefaultColorFillMode
		{
			get { return defaultColorFillMode; }
			set { defaultColorFillMode = value; }
		}
		public double DefaultBand1BreakPoint
		{
			get { return defaultBand1BreakPoint_; }
		}
		public double DefaultBand2BreakPoint
		{
			get { return defaultBand2BreakPoint_; }
		}
		public double DefaultBand3BreakPoint
		{
			get { return defaultBand3BreakPoint_; }
		}
		public double DefaultBand4BreakPoint
		{
			get { return defaultBand4BreakPoint_; }
		}
		public int DefaultBand1IntBreakPoint
		{
			get { return defaultBand1IntBreakPoint_; }
		}
		public int DefaultBand2IntBreakPoint
		{
			get { return defaultBand2IntBreakPoint_; }
		}
		public int DefaultBand3IntBreakPoint
		{
			get { return defaultBand3IntBreakPoint_; }
		}
		public int DefaultBand4IntBreakPoint
		{
			get { return defaultBand4IntBreakPoint_; }
		}
		/// <summary>
		/// StandardControl returns this when it has no symbol or its symbol has no band at index 0,
		/// and ResetBand1Color and SetBandColorAndNotify fall back on it too; the other band colors
		/// follow the same pattern for their own indexes.
		/// </summary>
		public Color DefaultBand1Color
		{
			get { return defaultBand1Color_; }
		}
		public Color DefaultBand2Color
		{
			get { return defaultBand2Color_; }
		}
		public Color DefaultBand3Color
		{
			get { return defaultBand3Color_; }
		}
		public Color DefaultBand4Color
		{
			get { return defaultBand4Color_; }
		}
		public Color DefaultBand5Color
		{
			get { return defaultBand5Color_; }
		}
		public BandStyleOptions DefaultBand1Style
		{
			get { return defaultBand1Style; }
			set { defaultBand1Style = value; }
		}
		public BandStyleOptions DefaultBand2Style
		{
			get { return defaultBand2Style; }
			set { defaultBand2Style = value; }
		}
		public BandStyleOptions DefaultBand3Style
		{
			get { return defaultBand3Style; }
			set { defaultBand3Style = value; }
		}

		public BandStyleOptions DefaultBand4Style
		{
			get { return defaultBand4Style; }
			set { defaultBand4Style = value; }
		}
		public BandStyleOptions DefaultBand5Style
		{
			get { return defaultBand5Style; }
			set { defaultBand5Style = value; }
		}
		/// <summary>
		/// Reset sets 7, matching the DefaultValue attribute on StandardControl.BandCount, which
		/// returns this while it has no symbol.
		/// </summary>
		public short DefaultBandCount
		{
			get { return defaultBandCount; }
			set { defaultBandCount = value; }
		}
		public BlinkModeOptions DefaultBlinkMode
		{
			get { return defaultBlinkMode; }
			set { defaultBlinkMode = value; }
		}
		/// <summary>
		/// StandardControl's BlinkColor getter returns this when there is no symbol, and
		/// ResetBlinkColor restores it, so assigning it here changes what a reset restores.
		/// </summary>
		public Color DefaultBlinkColor
		{
			get { return defaultBlinkColor; }
			set { defaultBlinkColor = value; }
		}



		/// <summary>
		/// Reset sets empty strings rather than null, so the UserNote getters never return null
		/// while there is no symbol.
		/// </summary>
		public string DefaultUserNote1
		{
			get { return defaultUserNote1; }
		}
		public string DefaultUserNote2
		{
			get { return defaultUserNote2; }
		}
		public string DefaultUserNote3
		{
			get { return defaultUserNote3; }
		}		

		/// <summary>
		/// Assigns every field, including those with public setters, so calling it again discards
		/// values set through those setters.
		/// </summary>
		public void Reset()
		{
			defaultColorFillMode = FillColorModeOptions.Hollow ;
			defaultBand1BreakPoint_ = 90 ;
			defaultBand2BreakPoint_ = 80 ;
			defaultBand3BreakPoint_ = 70 ;
			defaultBand4BreakPoint_ = 50 ;
			// Convert.ToInt32 rounds a double to the nearest integer, halves to even, so these
			// lines must come after the double assignments; a breakpoint of 72.5 would give 72,
			// and 73.5 would give 74.
			defaultBand1IntBreakPoint_ = Convert.ToInt32(defaultBand1BreakPoint_) ;
			defaultBand2IntBreakPoint_ = Convert.ToInt32(defaultBand2BreakPoint_) ;
			defaultBand3IntBreakPoint_ = Convert.ToInt32(defaultBand3BreakPoint_) ;
			defaultBand4IntBreakPoint_ = Convert.ToInt32(defaultBand4BreakPoint_) ;
			defaultBand1Color_ = Color.Red ;
			defaultBand2Color_ = Color.Yellow ;
			defaultBand3Color_ = Color.Green ;
			defaultBand4Color_ = Color.White ;
			defaultBand5Color_ = Color.Gray ;
			defaultBand1Style = BandStyleOptions.Original ;
			defaultBand2Style = BandStyleOptions.BlinkShaded ;
			defaultBand3Style = BandStyleOptions.BlinkSolid ;
			defaultBand4Style = BandStyleOptions.Original  ;
			defaultBand5Style = BandStyleOptions.Shaded ;
			defaultBandCount = 7 ;
			defaultBlinkMode = BlinkModeOptions.NoBlink ;
			defaultBlinkColor = Color.White ;
			defaultUserNote1 = "" ;
			defaultUserNote2 = "" ;
			defaultUserNote3 = "" ;
			defaultVisibleAnimation = (long)AnimationModeOptions.AnalogColorFill |
				(long)AnimationModeOptions.AnalogIntegerColorFill | (long)AnimationModeOptions.DiscreteColorFill ;
		}
	}
}
