/*
 * Converts a Band to and from a six-field comma-separated string, and to an InstanceDescriptor, so
 * a property grid can show and edit a band as text and a designer can write a constructor call for
 * it. ConvertFrom reads the fields back in the order ConvertTo writes them: break point, integer
 * break point, discrete flag, colour, style, caption. The InstanceDescriptor passes the same
 * values to a six-parameter Band constructor that takes the style before the colour.
 */
using System;
using System.ComponentModel;

namespace SymbolFactoryNetEngine
{
	internal sealed class BandExpander : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// String is not listed here because the base converter already reports it.
			if(destinationType == typeof(Band))
				return true;
			else if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			return base.CanConvertTo (context, destinationType);
		}


		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string) && value is Band)
			{
				Band band = (Band)value;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Numbers are written in the invariant culture and the colour by its name (the ARGB
				// digits for a colour with no name), so no field holds a comma of its own.
				sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5}", band.BandBreakPoint, band.BandIntBreakPoint, band.DiscreteValue, band.BandColor.Name, band.BandStyle, band.BandCaption);
				return sb.ToString();
			}
			else if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is Band)
			{
				Band band = (Band)value;

				if (value == null)  
				{
					throw new Exception("ConvertTo[InstanceDescriptor] value is null");
				}
				// These types must match a Band constructor exactly, or GetConstructor returns
				// null. The args below follow the same order, and the true flag marks the
				// constructor call as describing the whole object.
				Type[] paramArray = {typeof(double), typeof(int), typeof(bool), typeof(BandStyleOptions), typeof(System.Drawing.Color), typeof(string)};
				System.Reflection.ConstructorInfo constructor = typeof(Band).GetConstructor(paramArray);
				object[] args  = {band.BandBreakPoint, band.BandIntBreakPoint, band.DiscreteValue, band.BandStyle, band.BandColor, band.BandCaption};

				System.ComponentModel.Design.Serialization.InstanceDescriptor id =
					new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, args, true);
				return id;
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType == typeof(string)) return true;
			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				try
				{
					// A string with fewer than six fields makes the indexing below throw, and the
					// catch turns that into an ArgumentException.
					string[] fields = ((string)value).Split(new char[] {','});

					Band band = new SymbolFactoryNetEngine.Band();
	
					band.BandBreakPoint = Convert.ToDouble(fields[0], System.Globalization.CultureInfo.InvariantCulture);
					band.BandIntBreakPoint = Convert.ToInt32(fields[1], System.Globalization.CultureInfo.InvariantCulture);
					// Without a culture, "True" and "False" parse in any letter case, which
					// matches how ConvertTo writes a bool.
					band.DiscreteValue = Convert.ToBoolean(fields[2]);
					System.Drawing.Color namedColor = System.Drawing.Color.FromName(fields[3]);
					// FromName gives a colour whose IsKnownColor is false for a name it does not
					// know. So "Red" is taken directly, and text such as ARGB digits goes to
					// NetColor.HexToColor.
					band.BandColor = namedColor.IsKnownColor ? namedColor : NetToolKit.NetColor.HexToColor(fields[3]);
					band.BandStyle = (BandStyleOptions)Enum.Parse(typeof(BandStyleOptions), fields[4]);
					band.BandCaption = fields[5];
					return band;
				}
				catch(Exception e)
				{
					throw new System.ArgumentException(String.Format("Cannot convert from '{0}' to Band.\nError: {1}", (string)value, e.Message));
				}
			}
			return base.ConvertFrom (context, culture, value);
		}
	}
}
