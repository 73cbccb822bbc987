/*
 * Shared enumerations and one options struct for symbol display; SymbolView uses
 * SymbolSelectionOptions for index sentinels, CategoryDataFlag.AllFlag as its read mask, and
 * DefaultThumbWidth in its scroll arithmetic.
 */
using System;
using System.Drawing;

public enum AnimationModeOptions : short
{
	None = 0,
	AnalogColorFill = 1,
	DiscreteColorFill = 2,
	AnalogIntegerColorFill = 3,
}

public enum BandStyleOptions : int
{
	Original = 0,
	Shaded = 1,
	Solid = 2,
	BlinkInvisible = 3,
	BlinkShaded = 4,
	BlinkSolid = 5,
}

public enum BlinkModeOptions : short
{
	NoBlink = 0,
	Invisible = 1,
	Shaded = 2,
	Solid = 3,
}

public enum BlinkSpeedOptions : int
{
	Fast = 600,
	Medium = 1200,
	Slow = 1800,
}

public enum BorderTypeOptions : short
{
	BroderTypeNone = 0,
	BroderTypeFixedSingle = 1,
	BroderTypeInset = 2,
}

/// <summary>
/// Flag values combine bitwise; AllFlag is 255, so it sets every bit of the low byte, covering the
/// three named flags and any other bits below 256.
/// </summary>
[Flags]
public enum CategoryDataFlag : int
{
	DescriptionFlag = 1,
	ThumFlag = 2,
	DataFlag = 4,
	AllFlag = 255,
}

public enum ControlTypes : int
{
	StandardControl = 1,
	CutawayControl = 2,
}

public enum CutawayBandStyleOptions : short
{
	BandOriginalColor = 0,
	BandChangeColor = 1,
	BandBlink = 2,
}

public enum CutawayBlinkModeOptions : short
{
	CutawayNoBlink = 0,
	CutawayBlink = 1,
}

public enum DefaultValues : int
{
	/// <summary>
	/// SymbolView's scrolling uses DefaultThumbWidth as a row step, e.g. ScrollToRow(3) sets the
	/// scroll value to 3*64+5 = 197.
	/// </summary>
	DefaultThumbWidth = 64,
	DefaultThumbHeight = 64,
}

public enum FileOpenFlags : int
{
	Read = 1,
	Write = 2,
	ReadWrite = 3,
}

public enum MaximumNumberOfValues : short
{
	MaximumAnalogValues = 1,
	MaximumIntValues = 1,
	MaximumDiscreteValues = 5,
}

public enum ReturnResults : int
{
	Success = 1,
	Failure = -1,
}

public enum RotationOptions : int
{
	Rotate0 = 0,
	Rotate90 = 90,
	Rotate180 = 180,
	Rotate270 = 270,
}

public struct SymbolOptions
{
	public FillColorModeOptions FillColorMode;
	public Color FillColor;
	public Color BackColor;
	public FlipOptions Flip;
	public short Rotation;
}

/// <summary>
/// Real symbol indexes start at 0, so negative values work as sentinels: SelectByIndex(-1) clears
/// the selection, and -2 makes GetBounds and ReadSymbolFromFile use SelectedIndex.
/// </summary>
public enum SymbolSelectionOptions : int
{
	NoSymbol = -1,
	SelectedSymbol = -2,
	LastSymbol = -3,
}

public enum VisibleAnimationModeOptions : int
{
	None = 0,
	AnalogColorFill = 1,
	DiscreteColorFill = 2,
	AnalogIntegerColorFill = 3,
	DefaultVisible = 99,
}
