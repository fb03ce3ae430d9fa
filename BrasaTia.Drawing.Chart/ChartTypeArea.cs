/*
 * Area chart: Calculate turns the points from CalculatePoints into one closed polygon per series,
 * and DrawGraphics fills and outlines each in the series back colour, then discards them. When
 * stacking, AddAreas closes each series against the series before it; otherwise each area drops to
 * the plot bottom. The X grid count is one less than the column count, to match points that sit on
 * grid lines.
 */
using System.Collections;
using System.Drawing;

namespace BrasaTia.Drawing.Chart {

/// <summary>
/// ChartTypeArea class provides functionality to display areas.
/// </summary>
	public class ChartTypeArea:ChartType {
		protected class area {
			public Color color;
			public PointF[] points;
			public area(Color Color,PointF[] Points) {
				color = Color;
				points = Points;
			}
			public void Draw(Graphics Graphic) {
				Graphic.FillPolygon(CurrentBrush(color),points);
				Graphic.DrawPolygon(CurrentPen(color),points);
			}
		}
		protected ArrayList areas;
		public ChartTypeArea(Chart Parent):base(Parent) {
			areas = new ArrayList();
		}
		protected override void Calculate(Graphics Graphic) {
			AddAreas(CalculatePoints(false),false);
		}
		/// <summary>
		/// Closes each series' points down to the bottom of the plot, or when stacked to the
		/// series below it.
		/// </summary>
		protected void AddAreas(PointF[][] points,bool stacked) {
			for (int s = 0;s<points.Length;s++) {
				if (points[s].Length == 0) continue;
				ArrayList polygon = new ArrayList(points[s]);
				// Appending the lower series' points in reverse walks back along its top edge, so
				// the band between the two series is filled.
				if (stacked && s > 0) {
					PointF[] below = (PointF[])points[s-1].Clone();
					System.Array.Reverse(below);
					polygon.AddRange(below);
				}
				else {
					polygon.Add(new PointF(points[s][points[s].Length-1].X,GraphBottom));
					polygon.Add(new PointF(points[s][0].X,GraphBottom));
				}
				areas.Add(new area(parent.Series.Items[s].BackColor,(PointF[])polygon.ToArray(typeof(PointF))));
			}
		}
		protected override int NumberOfGridLinesX() {
			return parent.Series.MaximumSerieCount-1;
		}
		protected override void DrawGraphics(Graphics Graphic) {
			foreach (area single in areas)
				single.Draw(Graphic);
			areas.Clear();
		}
	}
}
