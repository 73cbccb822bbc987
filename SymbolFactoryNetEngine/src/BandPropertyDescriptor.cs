/*
 * Exposes one Band of a BandCollection as a read-only property named "#" plus its index, so a
 * property grid can list a collection's bands as separate entries. GetValue and SetValue go
 * straight to the collection through the stored index, so they see its current contents.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace SymbolFactoryNetEngine
{
	[Serializable()]
	public class BandPropertyDescriptor : PropertyDescriptor
	{
		BandCollection collection = null;
		int index = -1;

		public BandPropertyDescriptor(BandCollection coll,  int idx) : base("#"+idx.ToString(), null)
		{
			this.collection = coll;
			this.index = idx;
		}

		public override AttributeCollection Attributes
		{
			get 
			{
				return new AttributeCollection(null);
			}
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override Type ComponentType
		{
			get
			{
				return this.collection.GetType();
			}
		}

		public override string DisplayName
		{
			get
			{
				return "Band";
			}
		}

		public override string Description
		{
			get
			{
				// The band is looked up at call time. The text is for display only: it uses the
				// current culture and Color's ToString rather than the colour name, so it is not
				// the form BandExpander reads back.
				Band band = this.collection[index];
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.AppendFormat("{0},{1},{2},{3},{4},{5}", band.BandBreakPoint, band.BandIntBreakPoint, band.DiscreteValue, band.BandColor, band.BandStyle, band.BandCaption);
				return sb.ToString();
			}
		}

		public override object GetValue(object component)
		{
			return this.collection[index];
		}

		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public override string Name
		{
			get
			{
				return "#" + index.ToString();
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this.collection[index].GetType();
			}
		}

		public override void ResetValue(object component)
		{
		}

		//Indicates whether value of this property needs to be persisted.
		public override bool ShouldSerializeValue(object component)
		{
			return true;
		}

		public override void SetValue(object component, object value)
		{
			// The cast throws for a value that is not a Band, and the collection is left
			// unchanged.
			this.collection[index] = (Band)value;
		}
	}
}
