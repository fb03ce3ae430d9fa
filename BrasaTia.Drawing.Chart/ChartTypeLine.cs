/*
 * Line chart: Calculate stores one polyline per series from CalculatePoints, and DrawGraphics
 * draws each with the cached pen in the series back colour, then clears the list. Points sit on
 * the X grid lines, so NumberOfGridLinesX is the column count minus one.
 */
using System.Collections;
using System.Drawing;

namespace BrasaTia.Drawing.Chart {
	/// <summary>
	/// Line chart: a line in the series colour through each series' values.
	/// </summary>
	public class ChartTypeLine:ChartType {
		protected class line {
			public Color color;
			public PointF[] points;
			public line(Color Color,PointF[] Points) {
				color = Color;
				points = Points;
			}
			public void Draw(Graphics Graphic) {
				Graphic.DrawLines(CurrentPen(color),points);
			}
		}
		protected ArrayList lines;
		public ChartTypeLine(Chart Parent):base(Parent) {
			lines = new ArrayList();
		}
		protected override void Calculate(Graphics Graphic) {
			AddLines(CalculatePoints(false));
		}
		protected void AddLines(PointF[][] points) {
			for (int s = 0;s<points.Length;s++)
				lines.Add(new line(parent.Series.Items[s].BackColor,points[s]));
		}
		protected override int NumberOfGridLinesX() {
			return parent.Series.MaximumSerieCount-1;
		}		
		protected override void DrawGraphics(Graphics Graphic) {
			foreach (line single in lines)
				single.Draw(Graphic);
			lines.Clear();
		}
	}
}
