using System;
using System.ComponentModel;
using System.Drawing;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// A band of a cutaway: the level range it covers and how it colours the fill. Unlike Band it
	/// has no owning symbol; the cutaway reads its bands when it draws.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CutawayBands
	{
		private double bandBreakPoint;
		private int bandIntBreakPoint;
		private bool discreteValue;
		private CutawayBandStyleOptions bandStyle;
		private Color bandColor;
		private string bandCaption;

		public double BandBreakPoint
		{
			get { return bandBreakPoint; }
			set { bandBreakPoint = value; }
		}

		public Int32 BandIntBreakPoint
		{
			get { return bandIntBreakPoint; }
			set { bandIntBreakPoint = value; }
		}

		public bool DiscreteValue
		{
			get { return discreteValue; }
			set { discreteValue = value; }
		}

		public CutawayBandStyleOptions BandStyle
		{
			get { return bandStyle; }
			set { bandStyle = value; }
		}

		public Color BandColor
		{
			get { return bandColor; }
			set { bandColor = value; }
		}

		public string BandCaption
		{
			get { return bandCaption; }
			set { bandCaption = value; }
		}

		/// <summary>
		/// create a default band
		/// </summary>
		public CutawayBands()
			: this(0, 0, false, CutawayBandStyleOptions.BandOriginalColor, Color.Black, "Band")
		{
		}

		public CutawayBands(double breakPoint, int intBreakPoint, bool discrete, CutawayBandStyleOptions style, Color color, string caption)
		{
			this.bandBreakPoint = breakPoint;
			this.bandIntBreakPoint = intBreakPoint;
			this.discreteValue = discrete;
			this.bandStyle = style;
			this.bandColor = color;
			this.bandCaption = caption;
		}
	}

	/// <summary>
	/// The bands of a cutaway, in order.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CutawayBandCollection : System.Collections.CollectionBase
	{
		public CutawayBands this[int index]
		{
			get { return (CutawayBands)this.List[index]; }
			set
			{
				// As in BandCollection, a null assignment is ignored.
				if (value != null) this.List[index] = value;
			}
		}

		public void Add(CutawayBands band)
		{
			if (band != null)
				this.List.Add(band);
		}
	}
}
