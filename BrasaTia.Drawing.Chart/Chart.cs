/*
 * Holds a chart's appearance settings, its X and Y category sets and its data series, and renders
 * them by handing itself to a renderer class chosen from ChartType. Every setter here calls
 * Refresh, which raises OnRefresh unless SuspendLayout has turned layout off; ResumeLayout turns
 * it back on and refreshes once. ChartSerializer makes designer-generated code wrap the property
 * assignments in SuspendLayout and ResumeLayout, so loading saved settings raises OnRefresh at the
 * end rather than after each assignment.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.CodeDom;
using System.ComponentModel.Design.Serialization;


namespace BrasaTia.Drawing.Chart
{
	[DesignerSerializer(typeof(BrasaTia.Drawing.Chart.ChartSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	public class Chart
	{

		public Chart()
		{
			// Both category sets and the series keep this chart as parent, so their property
			// changes reach Refresh here.
			categoryX = new ChartCategories(this);
			categoryY = new ChartCategories(this);
			series = new ChartSeries(this);
		}

		private Font font=null;
		private ChartCategories categoryX=null, categoryY=null;
		private ChartSeries series;
		private ChartTypes chartType=ChartTypes.Bar;
		private Color chartBackColor=Color.LightGray;
		private Color marginBackColor=Color.White;

		/// <summary>
		/// Palette read by PickColor, where indexes 0 to 5 map to these entries; the array is
		/// public, and editing or replacing it does not call Refresh.
		/// </summary>
		public Color[] Colors={Color.Red,Color.Green,Color.Blue,Color.Yellow,Color.Orange,Color.Purple};

		/// <summary>
		/// While false, Refresh raises nothing; SuspendLayout clears it and ResumeLayout sets it.
		/// </summary>
		private bool doLayout=true;

		[DefaultValue(typeof(Color),"LightGray")]
		[Browsable(true)]
		public Color ChartBackColor
		{
			get { return chartBackColor; }
			set {chartBackColor=value;Refresh();}
		}

		[Browsable(true)]
		[DefaultValue(typeof(Color),"White")]
		public Color MarginBackColor
		{
			get { return marginBackColor; }
			set {marginBackColor=value;Refresh();}
		}


		[Browsable(true)]
		public Font Font
		{
			get { return font; }
			set {font=value;Refresh();}
		}

		[Browsable(true)]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartCategories CategoryX
		{
			get { return categoryX;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		public ChartCategories CategoryY
		{
			get { return categoryY;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		public ChartSeries Series
		{
			get { return series;}
		}

		[Browsable(true)]
		[DefaultValue(ChartTypes.Bar)]
		public ChartTypes ChartType
		{
			get {return chartType;}
            set {chartType=value;Refresh();}
		}

		public void SuspendLayout()
		{
            // Calls are not counted: one ResumeLayout undoes any number of SuspendLayout calls.
            doLayout = false;
		}

		public void ResumeLayout()
		{
			doLayout=true;
            Refresh();
		}


		/// <summary>
		/// Builds a new renderer for the current ChartType on each call and lets it paint the given
		/// size onto Graphic; a ChartType outside the ten cases draws nothing.
		/// </summary>
		public void Draw(System.Drawing.Size size , System.Drawing.Graphics Graphic)
		{
			try
			{
				switch (ChartType)
				{
					case ChartTypes.Bar:
						ChartTypeBar Bs = new ChartTypeBar(this);
						Bs.Draw(size,Graphic);
						break;
					case ChartTypes.BarStacked:
						ChartTypeBarStacked BSs = new ChartTypeBarStacked(this);
						BSs.Draw(size,Graphic);
						break;
					case ChartTypes.Bar100Pct:
						ChartTypeBar100Pct B100Ps = new ChartTypeBar100Pct(this);
						B100Ps.Draw(size,Graphic);
						break;

					case ChartTypes.Pie:
						ChartTypePie Ps = new ChartTypePie(this);
						Ps.Draw(size,Graphic);
						break;

					case ChartTypes.Line:
						ChartTypeLine Ls= new ChartTypeLine(this);
						Ls.Draw(size,Graphic);
						break;
					case ChartTypes.LineStacked:
						ChartTypeLinesStacked LSs= new ChartTypeLinesStacked(this);
						LSs.Draw(size,Graphic);
						break;
					case ChartTypes.Line100Pct:
						ChartTypeLines100Pct L100Ps= new ChartTypeLines100Pct(this);
						L100Ps.Draw(size,Graphic);
						break;

					case ChartTypes.Area:
						ChartTypeArea As = new ChartTypeArea(this);
						As.Draw(size,Graphic);
						break;
					case ChartTypes.AreaStacked:
						ChartTypeAreaStacked ASs = new ChartTypeAreaStacked(this);
						ASs.Draw(size,Graphic);
						break;
					case ChartTypes.Area100Pct:
						ChartTypeArea100Pct A100Ps= new ChartTypeArea100Pct(this);
						A100Ps.Draw(size,Graphic);
						break;
				}
			}
			catch
			{
				// Any exception from creating or running a renderer is swallowed, and the whole
				// surface is cleared to beige instead of the error reaching the paint caller.
				Graphic.Clear(System.Drawing.Color.Beige);
			}
		}

		public override string ToString()
		{
			return chartType.ToString();
		}

		private EventHandler onRefresh;
		public event EventHandler OnRefresh
		{
			add {	onRefresh+= value;   }
			remove { onRefresh-= value;  }
		}

		public void Refresh()
		{
            // Skips the event while layout is suspended or when no handler is attached.
            if(doLayout && onRefresh!=null) onRefresh(this,System.EventArgs.Empty);
		}

        /// <summary>
        /// Indexes at or past the end of Colors give black; with the default palette, 2 gives Blue
        /// and 6 gives Black.
        /// </summary>
        public System.Drawing.Color PickColor(int ColorIndex)
		{
            if (ColorIndex >= Colors.Length) return Color.Black;
			else return Colors[ColorIndex];
		}

	}


	public class ChartSerializer : CodeDomSerializer
	{

     
		/// <summary>
		/// Delegates wholly to the serializer registered for Chart's base type, which is object
		/// because Chart declares no base class.
		/// </summary>
		public override Object Deserialize(IDesignerSerializationManager manager, Object codeDomObject)
		{
			// First, get a code serializer that can do this work

			CodeDomSerializer baseClassSerializer = (CodeDomSerializer) manager.GetSerializer(typeof(BrasaTia.Drawing.Chart.Chart).BaseType, typeof(CodeDomSerializer));

			// Now delegate the work to it

			return baseClassSerializer.Deserialize(manager, codeDomObject);
		}

		/// <summary>
		/// Takes the base code and, when it is a statement list, rebuilds it as a comment, a
		/// SuspendLayout call, the original statements, and then a ResumeLayout call. For a chart
		/// field c, the output becomes c.SuspendLayout(), then c's assignments, then
		/// c.ResumeLayout().
		/// </summary>
		public override Object Serialize(IDesignerSerializationManager manager, Object value)
		{

			// First, get a code serializer that can do this work

			CodeDomSerializer baseClassSerializer = (CodeDomSerializer) manager.GetSerializer(typeof(BrasaTia.Drawing.Chart.Chart).BaseType, typeof(CodeDomSerializer));

			// Now delegate the work to it

			Object codeObject = baseClassSerializer.Serialize(manager, value);


			if (codeObject is CodeStatementCollection)
			{

				// Need to add code to suspendlayout 
	
				CodeStatementCollection statements = new CodeStatementCollection();

				
				statements.Add(new CodeCommentStatement("Layout is suspended for performance reasons."));

				CodeExpression expr = SerializeToReferenceExpression(manager, value);

				// With no reference expression, the call is left out, but the original statements
				// are still kept.
				if (expr != null)
				{
					CodeMethodInvokeExpression suspendExpression = new CodeMethodInvokeExpression (expr,"SuspendLayout"	);

					statements.Add(suspendExpression);
				}
                

				statements.AddRange((CodeStatementCollection)codeObject);

                
				expr = SerializeToReferenceExpression(manager, value);

				if (expr != null)
				{
					CodeMethodInvokeExpression resumeExpression = new CodeMethodInvokeExpression (expr,"ResumeLayout"	);

					statements.Add(resumeExpression);
				}
				

				codeObject = statements;
				
			}

					

			return codeObject;
	
		}


	}

}
