/*
 * Describes one chart axis: settings for its labels and grid lines, plus a collection of
 * ChartCategory items, each holding a label and a sort key. ChartCategories setters call Refresh,
 * which forwards to the owning Chart and so can raise its OnRefresh event; ChartCategory setters
 * call Refresh on their parent collection when one is set. ChartCategoryConverter lets designer
 * code recreate each category as a constructor call carrying its label and sort order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Reflection;

namespace BrasaTia.Drawing.Chart
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartCategories
	{

		/// <summary>
		/// The chart passed here receives every Refresh; a null chart makes property changes raise
		/// nothing.
		/// </summary>
		public ChartCategories(Chart chart)
		{
			parent=chart;

			items = new ChartCategoryCollection(this);
	
		}

		private Chart parent=null;
		private Font font=null;
		private Color foreColor=Color.Black;
		private ChartCategoryCollection items=null;
		private bool visible=true;
		private ChartGridLineStyle gridLineStyle=ChartGridLineStyle.Few;
		private Color gridLineColor=Color.Black;
		private DashStyle lineDashStyle=DashStyle.Solid;


		
		public Font Font
		{
			get { return font; }
			set {font=value;Refresh();}
		}

		[DefaultValue(typeof(Color),"Black")]
		public Color ForeColor
		{
			get { return foreColor; }
			set {foreColor=value;Refresh();}
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartCategoryCollection Items
		{
			get { return items; }
		}

		[Browsable(true)]
		[DefaultValue(true)]
		public bool Visible
		{
			get { return visible; }
			set {visible=value; Refresh();}
		}

		[Browsable(true)]
		[DefaultValue(ChartGridLineStyle.Few)]
		public ChartGridLineStyle GridLineStyle
		{
			get { return gridLineStyle; }
			set {gridLineStyle=value; Refresh();}
		}
		
		[Browsable(true)]
		[DefaultValue(typeof(Color),"Black")]
		public Color GridLineColor
		{
			get { return gridLineColor; }
			set {gridLineColor=value; Refresh();}
		}
		
		[DefaultValue(DashStyle.Solid)]
		[Browsable(true)]
		public DashStyle LineDashStyle
		{
			get { return lineDashStyle; }
			set {lineDashStyle=value; Refresh();}
		}


		public override string ToString()
		{
			return "ChartCategory";
		}

		/// <summary>
		/// Null-checked, so categories built without a chart still accept property changes.
		/// </summary>
		protected internal void Refresh()
		{
			if (parent!=null) parent.Refresh();
		}



	}


	

	/// <summary>
	/// Gives designer code a way to recreate a ChartCategory through its (string, object)
	/// constructor.
	/// </summary>
	public class ChartCategoryConverter : TypeConverter 
	{

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{

			if (destinationType == typeof(InstanceDescriptor)) 
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}


		public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == typeof(InstanceDescriptor) && value is ChartCategory) 
			{
				ChartCategory a = ((ChartCategory)value);
			
				
				// Finds the two-argument constructor by reflection; a category with Value "Q1" and
				// SortOrder 2 becomes new ChartCategory("Q1", 2).
				ConstructorInfo c = typeof(ChartCategory).GetConstructor(new Type[] { typeof(string), typeof(Object) });

				if (c!=null) 
				{
					return new InstanceDescriptor(c, new object[] { a.Value,a.SortOrder });
				}
			}

			// Other target types or values fall back to the base TypeConverter behaviour.
			return base.ConvertTo(context, culture, value, destinationType);


		}

	}


	

	[TypeConverter(typeof(ChartCategoryConverter))]
	public class ChartCategory
	{

		/// <summary>
		/// Null after every constructor here, so changes made during construction raise no Refresh.
		/// </summary>
		protected internal ChartCategoryCollection parent=null;


		private String value;
		[Browsable(true)]
		public String Value
		{
			get { return value;}
			set {
				this.value=value;
				Refresh();
			}
		}

		/// <summary>
		/// Typed as object, so any boxed value can serve as the sort key; the constructors default
		/// it to the int 0.
		/// </summary>
		private Object sortOrder;
		[Browsable(true)]
		public Object SortOrder
		{
			get { return sortOrder;}
			set {
				sortOrder=value;
				Refresh();
			}
		}


		public ChartCategory()
		{
			// Sets the field, not the property, so no Refresh call runs for the label.
			value=String.Empty;
			SortOrder=0;
		}

		public ChartCategory(String Value)
		{
			this.Value=Value;
			SortOrder=0;
		}

		public ChartCategory(String Value,Object SortOrder)
		{
			this.Value=Value;
			this.SortOrder=SortOrder;
		}

		private void Refresh()
		{
			if (parent!=null) parent.Refresh();
		}

		public override string ToString()
		{
			// Returns the label itself, or a fixed text when Value is null.
			if (Value!=null) return Value.ToString();
			else return "ChartCategory";
		}

	}


}
