/// <summary>
/// Defines option enumerations; FlipOptions values are bit flags, so Both (0x3) equals Horizontal |
/// Vertical.
/// </summary>
public enum BackStyleOptions
{
	Transparent,
	Opaque
}

public enum FillColorModeOptions : short
{
	Original,
	Shaded,
	Solid,
	Hollow
}

public enum FlipOptions
{	
	None		= 0x0,
	Horizontal  = 0x1,
	Vertical 	= 0x2,	
	Both		= 0x3
}

public enum SymbolTypeOptions
{
	Null		= -1,
	Xaml 		= 1,
	MetaFile 	= 2,
	MetaFile2   = 3,
	Bitmap  	= 4
}
