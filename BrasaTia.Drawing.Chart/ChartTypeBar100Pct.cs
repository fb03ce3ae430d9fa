/*
 * Stacks each column's values into one bar, scaled by that column's own stacked total rather than
 * a shared maximum, so the bar spans the plot height. GetNiceMax is never called, and the Y axis
 * uses the percentage scale. Bars are a third of the slot wide and start a third of the way into
 * it; zero and null values add no rectangle.
 */
namespace BrasaTia.Drawing.Chart {
/// <summary>
/// ChartTypeBar100Pct class provides functionality to display 100% stacked bars.
/// </summary>
	public class ChartTypeBar100Pct:ChartTypeBar {
		public ChartTypeBar100Pct(Chart Parent):base(Parent) {
		}
		protected override bool IsPercentage() {
			return true;
		}
		protected override void Calculate(System.Drawing.Graphics Graphic) {
			ChartSeries series = parent.Series;			
			float widthPartition = GraphWidth / series.MaximumSerieCount;
			float width = widthPartition / 3;
			float x = LeftMargin + width;
			float xOff = x;
			for (int i = 0;i<series.MaximumSerieCount;i++) {
				float heightMult = GraphHeigth / series.StackedValue(i);
				float heigthOffset = 0;
				foreach (ChartSerie serie in series.Items) if (serie.Items.Count > i) {
					ChartValue value = serie.Items[i];
					if (value != null && value.Value != 0) {
						float heigth = value.Value * heightMult;
						rectangles.Add(new rectangle(serie.BackColor,serie.ForeColor,xOff,GraphBottom-heigth-heigthOffset,width,heigth));
						heigthOffset += heigth;
					}
				}
				xOff += widthPartition;
			}
		}
	}
}
