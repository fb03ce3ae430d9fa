/*
 * Holds a chart's data series and computes aggregate figures over them: the longest series length,
 * the plain and stacked minimum and maximum, and the total absolute value. ChartSerie owns a
 * ChartValueCollection plus two colours and sends colour changes to its parent collection when one
 * is set; ChartSeries forwards Refresh to its Chart. ChartSerieConverter lets designer code write
 * each series as one constructor call carrying its colours and values.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Reflection;

namespace BrasaTia.Drawing.Chart
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartSeries
	{
		/// <summary>
		/// Refresh calls this parent with no null check, so a null chart here makes Refresh throw.
		/// </summary>
		public ChartSeries(BrasaTia.Drawing.Chart.Chart parent)
		{
			this.parent=parent;
			items=new ChartSerieCollection(this);
		}

		protected internal BrasaTia.Drawing.Chart.Chart parent=null;

		private ChartSerieCollection items=null;

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartSerieCollection Items
		{
			get { return items; }
		}


		[Browsable(true)]
		public int MaximumSerieCount
		{
			// Length of the longest series, or 0 when there are none; series of 3, 5 and 2 values
			// give 5.
			get { 
				int max=0;
				foreach (ChartSerie d in items)
					if (d.Items.Count>max) max=d.Items.Count;
				return max;
			}
		}


		/// <summary>
		/// Sums the absolute values of all series: 3 and -1 give 4.
		/// </summary>
		public float TotalAbsValue()
		{
			float Result=0;
			foreach (ChartSerie s in items)
				foreach (ChartValue cv in s.Items) Result+=Math.Abs(cv.Value);
			return Result;

		}

        

		/// <summary>
		/// With no values at all, it returns false and leaves Minimum at float.MaxValue and Maximum
		/// at float.MinValue, so callers must check the result. Values 2, -4 and 7 give -4 and 7.
		/// </summary>
		public bool MinMaxValue(out float Minimum, out float Maximum)
		{
			Maximum=float.MinValue;
			Minimum=float.MaxValue;
			bool FoundAnyValue=false;
			foreach (ChartSerie s in items)
				foreach (ChartValue cv in s.Items) 
				{
					FoundAnyValue=true;
					if (cv.Value>Maximum) Maximum=cv.Value;
					if (cv.Value<Minimum) Minimum=cv.Value;
				}
			return FoundAnyValue;
		}





		/// <summary>
		/// Sums each index position across all series, then takes the minimum and maximum of those
		/// sums: series [1, 2] and [3] give sums 4 and 2, so 2 and 4. Returns false only when there
		/// are no values at any index.
		/// </summary>
		public bool MinMaxStackedValue(out float Minimum, out float Maximum)
		{
			Maximum=float.MinValue;
			Minimum=float.MaxValue;
			bool FoundAnyValue=false;
			for (int i=0;i<MaximumSerieCount;i++)
			{
				FoundAnyValue=true;
				float v=StackedValue(i);
				if (v>Maximum) Maximum=v;
				if (v<Minimum) Minimum=v;
			}
			return FoundAnyValue;
		}


		/// <summary>
		/// Series shorter than Index add nothing, as do null entries; an index past every series
		/// gives 0.
		/// </summary>
		public float StackedValue(int Index)
		{
			float Result=0f;
			foreach (ChartSerie s in items)
			{
				if (Index<s.Items.Count)
				{
					ChartValue cv=s.Items[Index];
					if (cv!=null) Result+=cv.Value;
				}
			}
			return Result;
		}


		/// <summary>
		/// Ignores MinMaxValue's result, so with no values this returns float.MinValue and
		/// MinimumValue returns float.MaxValue.
		/// </summary>
		public float MaximumValue()
		{
			float Min,Max;
			MinMaxValue(out Min,out Max);
			return Max;
		}

		public float MinimumValue()
		{
			float Min,Max;
			MinMaxValue(out Min,out Max);
			return Min;
		}


		protected internal void Refresh()
		{
			parent.Refresh();
		}


	}


	/// <summary>
	/// An empty series becomes a (Color, Color) constructor call; any other series becomes a
	/// (Color, Color, float[]) call.
	/// </summary>
	public class ChartSerieConverter : ExpandableObjectConverter 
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
			if (destinationType == typeof(InstanceDescriptor) && value is ChartSerie) 
			{
				ChartSerie cs = ((ChartSerie)value);
				if (cs.Items.Count==0)
				{
					ConstructorInfo c = typeof(ChartSerie).GetConstructor(new Type[] { typeof(Color),typeof(Color) });
					if (c!=null) 
						return new InstanceDescriptor(c, new object[] {cs.BackColor,cs.ForeColor});
				}
				else
				{
					// Copies only each ChartValue's Value, in collection order; values 1.5 and 2
					// become new float[] { 1.5f, 2f }.
					ConstructorInfo c = typeof(ChartSerie).GetConstructor(new Type[] { typeof(Color),typeof(Color),typeof(float[]) });
					if (c!=null) 
					{
						float[] values=new float[cs.Items.Count];
						int i=0;
						foreach (ChartValue cv in cs.Items)
						{
							values[i]=cv.Value;
							i++;
						}
						return new InstanceDescriptor(c, new object[] {cs.BackColor,cs.ForeColor,values});
					}
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);


		}

	}


	[TypeConverter(typeof(ChartSerieConverter))]
	public class ChartSerie
	{

		/// <summary>
		/// Null until set from outside; while null, colour changes raise no Refresh.
		/// </summary>
		protected internal ChartSerieCollection parent=null;

		public ChartSerie()
		{
			items=new ChartValueCollection(this);
		}

		public ChartSerie(Color backColor, Color foreColor)
		{
			this.backColor=backColor;
			this.foreColor=foreColor;
			items=new ChartValueCollection(this);
		}

		public ChartSerie(Color backColor, Color foreColor,float[] Values)
		{
			this.backColor=backColor;
			this.foreColor=foreColor;
			items=new ChartValueCollection(this);
			items.AddRange(Values);
		}

		public ChartSerie(Color backColor, Color foreColor,ChartValue[] Values)
		{
			this.backColor=backColor;
			this.foreColor=foreColor;
			items=new ChartValueCollection(this);
			items.AddRange(Values);
		}

		public ChartSerie(Color backColor, Color foreColor,ChartValueCollection Values)
		{
			this.backColor=backColor;
			this.foreColor=foreColor;
			items=new ChartValueCollection(this);
			items.AddRange(Values);
		}



		private ChartValueCollection items=null;
		[Browsable(true)]
		public ChartValueCollection Items
		{
			get { return items; }
		}

		/// <summary>
		/// A series starts with an empty back colour and a black fore colour unless a constructor
		/// supplies them.
		/// </summary>
		private Color backColor=Color.Empty, foreColor=Color.Black;
		[Browsable(true)]
		public Color BackColor
		{
			get { return backColor; }
			set {backColor=value; Refresh();}
		}


		[Browsable(true)]
		public Color ForeColor
		{
			get { return foreColor; }
			set {foreColor=value; Refresh();}
		}


		protected internal void Refresh()
		{
			if (parent!=null) parent.Refresh();
		}


		/// <summary>
		/// Same contract as ChartSeries.MinMaxValue, but for this series alone.
		/// </summary>
		public bool MinMaxValue(out float Minimum, out float Maximum)
		{
			Maximum=float.MinValue;
			Minimum=float.MaxValue;
			bool FoundAnyValue=false;
			foreach (ChartValue cv in items)
			{
				FoundAnyValue=true;
				if (cv.Value>Maximum) Maximum=cv.Value;
				if (cv.Value<Minimum) Minimum=cv.Value;
			}
			return FoundAnyValue;
		}


		/// <summary>
		/// Sums absolute values: 3 and -1 give 4.
		/// </summary>
		public float TotalAbsValue()
		{
			float Result=0;
			foreach (ChartValue cv in items) Result+=Math.Abs(cv.Value);
			return Result;

		}

	}
}
