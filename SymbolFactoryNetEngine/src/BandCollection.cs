using System;
using System.Collections ;
using System.ComponentModel ;
using System.Drawing ;

namespace SymbolFactoryNetEngine
{

	/// <summary>
	///  band component used by controls and activesymbols to color differently
	///  different ranges of data
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(BandExpander))]
	public class Band
	{
		/// <summary>
		/// Not serialized, so after loading it is null until the owning symbol's Draw runs
		/// SetBandsParent; until then setters cause no redraw request.
		/// </summary>
		[NonSerialized]
		internal ActiveSymbol activeSymbol = null ;
		// if band is part of a discrete light band , symboltype = 0
		// if band is part of an activesymbol , then symboltype = 1
		public int symbolType = 0;

		private double bandBreakPoint ;
		private int bandIntBreakPoint ;
		private bool discreteValue ;
		private BandStyleOptions bandStyle ;
		private Color bandColor ;
		private string bandCaption ;
		
		/// <summary>
		/// band's analog break point as double
		/// </summary>
		public double BandBreakPoint
		{
			get
			{
				return bandBreakPoint ;
			}
			set
			{
				if (bandBreakPoint == value) return ;
				bandBreakPoint = value ;
				this.NotifySetChange() ;
			}
		}
		/// <summary>
		/// band's integer break point
		/// </summary>
		public Int32 BandIntBreakPoint
		{
			get
			{
				return bandIntBreakPoint ;
			}
			set
			{
				if (bandIntBreakPoint == value) return ;
				bandIntBreakPoint = value ;			
				this.NotifySetChange() ;
			}
		}
		/// <summary>
		/// is band a discrte band. activated by a boolean value 0 | 1
		/// </summary>
		public bool DiscreteValue
		{
			get
			{
				return discreteValue ;
			}
			set
			{
				if (discreteValue == value) return ;
				discreteValue = value ;
				this.NotifySetChange() ;
			}
		}
		/// <summary>
		/// this band's style
		/// </summary>
		public BandStyleOptions BandStyle
		{
			get
			{
				return bandStyle ;
			}
			set
			{
				if (bandStyle == value) return ;
				bandStyle = value ;
				this.NotifySetChange();
			}
		}
		/// <summary>
		/// this band's color
		/// </summary>
		public Color BandColor
		{
			get
			{
				return bandColor ;
			}
			set
			{
				if (bandColor == value) return ;
				bandColor = value ;
				this.NotifySetChange() ;
			}
		}

		/// <summary>
		/// this band's caption. not in use
		/// </summary>
		public string BandCaption
		{
			get
			{
				return bandCaption ;
			}
			set
			{
				bandCaption = value ;
			}
		}

		/// <summary>
		/// create a default band 
		/// </summary>
		public Band()
		{
			this.bandBreakPoint = 0;
			this.bandIntBreakPoint = 0 ;
			this.discreteValue = false ;
			this.bandStyle = BandStyleOptions.Original ;
			this.bandColor = Color.Black ;
			this.bandCaption = "Band";
		}

		/// <summary>
		/// create a band with parameters.
		/// </summary>
		public Band(double breakPoint , int intBreakPoint , bool discrete , BandStyleOptions style , Color color, string caption)
		{
			// The setters run, not the fields, so with no owner bound NotifySetChange does nothing
			// here.
			this.BandIntBreakPoint = intBreakPoint ;
			this.BandBreakPoint = breakPoint ;
			this.DiscreteValue = discrete ;
			this.BandStyle = style ;
			this.BandColor = color ;
			this.BandCaption = caption;
		}

		/// <summary>
		/// create band . the band is owned by a parent control
		/// the symbol parameter is the parent control
		/// </summary>
		public  Band(double breakPoint , int intBreakPoint , bool discrete , 
			BandStyleOptions style , Color color, string caption, ref object symbol)
		{
			// Owner is set first so the setters below already notify it; symbol must be an
			// ActiveSymbol or the cast throws.
			this.symbolType = 1 ;
			this.activeSymbol = (ActiveSymbol) symbol;
			this.BandIntBreakPoint = intBreakPoint ;
			this.BandBreakPoint = breakPoint ;
			this.DiscreteValue = discrete ;
			this.BandStyle = style ;
			this.BandColor = color ;
			this.BandCaption = caption;
		}



		// band has changed, so if an activesymbol set flag and callback to notify owner to 
		// recalculate its visual states
		private void NotifySetChange()
		{
			if (this.activeSymbol != null)
			{
				this.activeSymbol.IsBandValueChanged = true ;
				this.activeSymbol.TimerNotify() ;
			}
		}

	} ;




	/// <summary>
	/// This class implements a collection of bands used by a control
	/// allows bands to be dynamically changed at run time
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter)) ,
	Browsable(true)]

	public class BandCollection : System.Collections.CollectionBase, ICustomTypeDescriptor
	{
		/// <summary>
		/// return a band from indexed position
		/// </summary>
		public Band this[int index] 
		{	
			get 
			{
				return (Band) this.List[index]; 
			}  
			set 
			{ 
				// A null assignment is ignored, so no slot ever holds null.
				if (value != null) this.List[index] = value ; 
			} 
		}
		/// <summary>
		/// add band to collection
		/// </summary>
		public void Add (Band band)
		{
			if (band != null)
				this.List.Add(band) ;

		}
		/// <summary>
		/// remove a band from collection
		/// </summary>
		public void Remove (Band band) 	{if (this.List.Contains(band)) this.List.Remove(band); }
		/// <summary>
		/// remove a band from collection by indexed position
		/// </summary>
		public void Remove (int index) 	
		{
			// Only the upper bound is checked; a negative index reaches RemoveAt and throws.
			if (index < this.List.Count) 
				this.List.RemoveAt(index);
		}

		/*
		 *ICustomTypeDescriptor explicit member implementation
		 */

		// Implementation of interface ICustomTypeDescriptor 
		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}
		
		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}

		/// <summary>
		/// One descriptor per band, indexed by position, so a property grid lists the bands as
		/// expandable children.
		/// </summary>
		private PropertyDescriptorCollection GetProperties()
		{
			// Create a collection object to hold property descriptors
			PropertyDescriptorCollection pds = 
				new PropertyDescriptorCollection(null);
			
			for (int i= 0; i < this.List.Count; i++) 
			{
				BandPropertyDescriptor pd = 
					new BandPropertyDescriptor(this, i);
				pds.Add(pd);
			}
			return pds;
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return GetProperties();
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}
		
		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}
		
		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		/// <summary>
		/// ICustomTypeDescriptor interface
		/// </summary>
		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

	}

}
