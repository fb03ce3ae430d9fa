/*
 * Stacked bar chart: each column's values are piled in series order into one bar, a third of the
 * slot wide and centred in it, scaled against GetNiceMax of the largest stacked total.
 * heigthOffset holds the height already stacked in the column, so each rectangle starts on top of
 * the one before. Zero and null values are skipped.
 */
namespace BrasaTia.Drawing.Chart {
/// <summary>
/// ChartTypeBarStacked class provides functionality to display stacked bars.
/// </summary>
	public class ChartTypeBarStacked:ChartTypeBar {
		public ChartTypeBarStacked(Chart Parent):base(Parent) {
		}
		protected override void Calculate(System.Drawing.Graphics Graphic) {
			ChartSeries series = parent.Series;
			float min;
			float max;
			if (!series.MinMaxStackedValue(out min,out max)) return;
			max = GetNiceMax(max);			
			int nrOfSeries = series.Items.Count;
			float widthPartition = GraphWidth / series.MaximumSerieCount;
			float heightMult = GraphHeigth / max;
			float width = widthPartition / 3;
			float x = LeftMargin + width;
			float xOff = x;
			for (int i = 0;i<series.MaximumSerieCount;i++) {
				float heigthOffset = 0;
				foreach (ChartSerie serie in series.Items) if (i < serie.Items.Count) {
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
