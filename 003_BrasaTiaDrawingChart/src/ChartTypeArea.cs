using System.Collections;
using System.Drawing;

namespace BrasaTia.Drawing.Chart {

/// <summary>
/// ChartTypeArea class provides functionality to display areas.
/// </summary>
	public class ChartTypeArea:ChartType {
		/// <summary>
		/// Filled polygon; fill before outline, both in the area colour.
		/// </summary>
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
		/// <summary>
		/// Nothing here fills areas, so the chart shows only background, labels and grid.
		/// </summary>
		protected ArrayList areas;
		public ChartTypeArea(Chart Parent):base(Parent) {
			areas = new ArrayList();
		}
		/// <summary>
		/// Points sit on grid lines, so n points give n - 1 intervals.
		/// </summary>
		protected override int NumberOfGridLinesX() {
			return parent.Series.MaximumSerieCount-1;
		}
		protected override void DrawGraphics(Graphics Graphic) {
			foreach (area single in areas)
				single.Draw(Graphic);
		}
	}
}
