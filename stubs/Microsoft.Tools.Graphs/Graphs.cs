// Stand-in for the Microsoft.Tools.Graphs bar graph library, which no package registry serves.
// Only the members that AppraisalChartControl calls are here; DrawGraph really draws the bars,
// their labels, the value grid and the title with System.Drawing.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Tools.Graphs.Bars;

namespace Microsoft.Tools.Graphs
{
	public class GraphBase
	{
		private Size size = new Size(280, 232);
		private Color color = Color.White;
		private Color colorgradient = Color.White;
		private string text = string.Empty;

		public GraphBase()
		{
		}

		public GraphBase(Size size)
		{
			this.size = size;
		}

		public Size Size
		{
			get { return this.size; }
		}

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; }
		}

		public Color ColorGradient
		{
			get { return this.colorgradient; }
			set { this.colorgradient = value; }
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}
	}

	public sealed class GraphRenderer
	{
		private GraphRenderer()
		{
		}

		/// <summary>
		/// Draws the graph on an image of its size: the background shades from Color to
		/// ColorGradient, the title sits on top, a grid line and value label every GridSpacingValue,
		/// and a bar with its text under it for each slice.
		/// </summary>
		public static Image DrawGraph(GraphBase graph)
		{
			BarGraph bargraph = (BarGraph)graph;
			Bitmap image = new Bitmap(Math.Max(graph.Size.Width, 1), Math.Max(graph.Size.Height, 1));
			using (Graphics g = Graphics.FromImage(image))
			using (Font font = new Font(FontFamily.GenericSansSerif, 8))
			using (Brush background = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), graph.Color, graph.ColorGradient, 90f))
			{
				g.FillRectangle(background, 0, 0, image.Width, image.Height);
				g.DrawString(graph.Text, font, Brushes.Black, (image.Width - g.MeasureString(graph.Text, font).Width) / 2, 2);
				Rectangle plot = new Rectangle(60, 20, Math.Max(image.Width - 70, 1), Math.Max(image.Height - 40, 1));
				double max = 0;
				foreach (BarSlice slice in bargraph.BarSliceCollection) max = Math.Max(max, slice.Value);
				// At most 20 grid lines, whatever the spacing asked for.
				double spacing = Math.Max(Math.Max(bargraph.GridSpacingValue, 1), max / 20);
				double top = Math.Max(Math.Ceiling(max / spacing), 1) * spacing;
				for (double value = 0; value <= top; value += spacing)
				{
					float y = plot.Bottom - (float)(value / top * plot.Height);
					g.DrawLine(Pens.Gray, plot.Left, y, plot.Right, y);
					g.DrawString(value.ToString(), font, Brushes.Black, 2, y - font.Height / 2);
				}
				int count = bargraph.BarSliceCollection.Count;
				float width = (float)plot.Width / Math.Max(count, 1);
				for (int i = 0; i < count; i++)
				{
					BarSlice slice = bargraph.BarSliceCollection[i];
					float height = (float)(slice.Value / top * plot.Height);
					RectangleF bar = new RectangleF(plot.Left + i * width + width / 6, plot.Bottom - height, width * 2 / 3, Math.Max(height, 1));
					using (Brush brush = new LinearGradientBrush(bar, slice.Color, slice.ColorGradient, 0f))
					{
						g.FillRectangle(brush, bar);
					}
					g.DrawString(slice.Text, font, Brushes.Black, plot.Left + i * width, plot.Bottom + 2);
				}
			}
			return image;
		}
	}
}

namespace Microsoft.Tools.Graphs.Bars
{
	public class BarGraph : GraphBase
	{
		private int gridspacingvalue;
		private BarSliceCollection barslicecollection = new BarSliceCollection();

		public BarGraph()
		{
		}

		public BarGraph(Size size) : base(size)
		{
		}

		public int GridSpacingValue
		{
			get { return this.gridspacingvalue; }
			set { this.gridspacingvalue = value; }
		}

		public BarSliceCollection BarSliceCollection
		{
			get { return this.barslicecollection; }
			set { this.barslicecollection = value; }
		}
	}

	public class BarSliceCollection : CollectionBase
	{
		public int Add(BarSlice slice)
		{
			return this.List.Add(slice);
		}

		public BarSlice this[int index]
		{
			get { return (BarSlice)this.List[index]; }
		}
	}

	public class BarSlice
	{
		private double value;
		private Color color;
		private Color colorgradient;
		private string text;

		public BarSlice(double value, Color color, Color colorGradient, string text)
		{
			this.value = value;
			this.color = color;
			this.colorgradient = colorGradient;
			this.text = text;
		}

		public BarSlice(double value, Color color, string text) : this(value, color, color, text)
		{
		}

		public double Value
		{
			get { return this.value; }
		}

		public Color Color
		{
			get { return this.color; }
		}

		public Color ColorGradient
		{
			get { return this.colorgradient; }
		}

		public string Text
		{
			get { return this.text; }
		}
	}
}
