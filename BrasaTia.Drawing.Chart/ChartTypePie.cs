/*
 * Pie chart of the first series only: each value's absolute size becomes a slice whose sweep is
 * its share of 360 degrees, starting where the previous slice ended. All slices share one square
 * box, the smaller plot side wide, placed at the top-left margin corner. Colours come from
 * parent.PickColor in order. Labels and grid lines are turned off, and DrawGraphics clears the
 * slices after drawing.
 */
using System;
using System.Collections;
using System.Drawing;

namespace BrasaTia.Drawing.Chart {

/// <summary>
/// ChartTypePie class provides functionality to display a pie chart.
/// </summary>
	public class ChartTypePie:ChartType {
		protected class pie {
			public Color color;
			public float x;
			public float y;
			public float width;
			public float height;
			public float startAngle;
			public float sweepAngle;
			public pie(Color Color, float X, float Y, float Width, float Height, 
				 float StartAngle, float SweepAngle) {
				color = Color;
				x = X;
				y = Y;
				width = Width;
				height = Height;
				startAngle = StartAngle;
				sweepAngle = SweepAngle;
			}
			public void Draw(Graphics Graphic) {
				Graphic.FillPie(CurrentBrush(color),x,y,width,height,startAngle,sweepAngle);
				Graphic.DrawPie(CurrentPen(color),x,y,width,height,startAngle,sweepAngle);
			}
		}
		private ArrayList pies;
		protected override bool CanDrawLabelGrid() {
			return false;
		}
		public ChartTypePie(Chart Parent):base(Parent) {
			pies = new ArrayList();
		}
		protected override void Calculate(Graphics Graphic) {
			ChartSeries series = parent.Series;
			if (series.Items.Count == 0) return;
			ChartSerie serie = series.Items[0];
			float total = serie.TotalAbsValue();
			// Values that are all zero have no shares to draw.
			if (total == 0) return;
			// A total of 4 gives 90 degrees per unit, so a value of -2 sweeps 180 through
			// Math.Abs.
			float angleMult = 360 / total;
			float currentAngle = 0;
			// With the default margins this is min(750, 800) = 750.
			float dimension = System.Math.Min(GraphWidth,GraphHeigth);
			int colorOffset = 0;
			foreach (ChartValue value in serie.Items) {
				float curAngle = angleMult * System.Math.Abs(value.Value);
				pies.Add(new pie(parent.PickColor(colorOffset),LeftMargin,TopMargin,dimension,dimension,currentAngle,curAngle));
				currentAngle += curAngle;
				colorOffset++;
			}
		}
		protected override void DrawGraphics(Graphics Graphic) {
			foreach (pie current in pies)
				current.Draw(Graphic);
			pies.Clear();
		}
	}
}
