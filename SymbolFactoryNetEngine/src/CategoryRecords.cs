/*
 * Serializable record layouts: a category header, and a per-symbol entry holding its type, handle,
 * index, description, and data and thumbnail strings with their sizes.
 */
using System;
using NetToolKit;

namespace SymbolFactoryNetEngine
{
	[Serializable]
	public struct Catheader
	{
		public char[] ID;
		public byte Version;
		public char[] Description;
		public short Count;
	}

	[Serializable]
	public struct CategorySymbol
	{
		public byte SymbolType;
		public long SymbolHandle;
		public int SymbolIndex;
		public string Description;
		public string Data;
		public int DataSize;
		public string ThumbData;
		public int ThumbSize;
	}
}
