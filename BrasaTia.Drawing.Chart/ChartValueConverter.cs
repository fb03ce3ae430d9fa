/*
 * Lets a ChartValue be converted into an InstanceDescriptor, the form design-time code
 * serialization uses to rebuild an object. The descriptor points at the float constructor, with
 * the current Value as its argument. Every other conversion is passed to the TypeConverter base.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace BrasaTia.Drawing.Chart {
	public class ChartValueConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, 
			Type destinationType)
		{
			if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			else
				return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, 
			CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && 
				value is ChartValue)
			{
				ChartValue chartValue = (ChartValue)value;

				ConstructorInfo ctor = typeof(ChartValue).GetConstructor(new Type[] {typeof(float)});
				// If no float constructor is found, the call falls through to the base conversion.
				if (ctor != null) 
					return new InstanceDescriptor(ctor, new object[] {chartValue.Value});
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
