/*
 * Base drawing pipeline for every chart kind. Draw clears the surface, maps a fixed 1000 by 1000
 * drawing pad onto the target size and asks the subclass to Calculate its shapes. It then paints
 * the plot background, those shapes, the axis labels and the grid lines, in that order. Subclasses
 * change the result by overriding Calculate, DrawGraphics, IsPercentage, CanDrawLabelGrid and
 * NumberOfGridLinesX. GetNiceMax rounds the data maximum up to a readable axis top and stores the
 * label count and scale in fields that the Y labels and Y grid lines read later in the same Draw.
 * One pen and one brush are cached statically for all instances.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BrasaTia.Drawing.Chart {

/// <summary>
/// ChartGridLineStyle enumerator.
/// </summary>
	public enum ChartGridLineStyle {None,Small,Few,Many};
/// <summary>
/// ChartType class provides base functionality for chart types.
/// </summary>
	public class ChartType {
		/// <summary>
		/// Pen cache shared by every ChartType instance; only CurrentPen reassigns it and the
		/// colour beside it, so the two stay matched.
		/// </summary>
		private static Pen currentPen = new Pen(Color.Black);
		private static Color currentPenColor = Color.Black;
		protected const float padWidth = 1000;
		protected const float padHeight = 1000;
		private static Brush currentBrush = new SolidBrush(Color.Red);
		private static Color currentBrushColor = Color.Red;
		protected Chart parent;
		/// <summary>
		/// Margins are in pad units; with the defaults the plot is 750 wide and 800 high, and its
		/// bottom edge sits at 900.
		/// </summary>
		public float LeftMargin = 150;
		public float RightMargin = 100;
		public float TopMargin = 100;
		public float BottomMargin = 100;
		public float GraphWidth {
			get {
				return padWidth-(RightMargin+LeftMargin);
			}
		}
		public float GraphHeigth {
			get {
				return padHeight-(TopMargin+BottomMargin);
			}
		}
		public float GraphBottom {
			get {
				return padHeight-BottomMargin;
			}
		}
		/// <summary>
		/// GetNiceMax writes these and DrawLabelsY and DrawGridLinesAutoY read them: niceMax times
		/// niceMult is the axis top, and niceNrOfLabels is the number of gaps between Y labels.
		/// While the label count is still zero, those two methods draw nothing.
		/// </summary>
		protected int niceMax = 0;
		protected float niceMult = 0;
		protected int niceNrOfLabels = 0;
		public ChartType(Chart Parent) {
			parent = Parent;
		}
		/// <summary>
		/// Calculate runs before any drawing so the nice-scale fields are current for labels and
		/// grid lines. The background goes under the series, and the grid lines are drawn last,
		/// over everything.
		/// </summary>
		public void Draw(Size size,Graphics Graphic) {
			Graphic.Clear(parent.MarginBackColor);
			SetScale(size,Graphic);
			Calculate(Graphic);
			DrawChartBackGround(Graphic);
			DrawGraphics(Graphic);
			DrawLabels(Graphic);
			DrawGridLines(Graphic);
		}
		protected virtual void Calculate(Graphics Graphic) {
		}
		/// <summary>
		/// Points of each series on the X grid lines, n values on n - 1 gaps. Plain points stand at
		/// their value on GetNiceMax of the largest one; stacked points at the running sum of the
		/// series so far on GetNiceMax of the largest stacked total; on the percentage axis at that
		/// sum's share of its column's stacked total.
		/// </summary>
		protected PointF[][] CalculatePoints(bool stacked) {
			ChartSeries series = parent.Series;
			float min;
			float max;
			if (!(stacked ? series.MinMaxStackedValue(out min,out max) : series.MinMaxValue(out min,out max))) return new PointF[0][];
			max = IsPercentage() ? 1 : GetNiceMax(max);
			// Math.Max stops a single value from dividing by zero; with 4 values and a width of
			// 750 the step is 250, so X is 150, 400, 650 and 900.
			float step = GraphWidth / Math.Max(series.MaximumSerieCount-1,1);
			float[] sums = new float[series.MaximumSerieCount];
			PointF[][] points = new PointF[series.Items.Count][];
			for (int s = 0;s<series.Items.Count;s++) {
				ChartSerie serie = series.Items[s];
				points[s] = new PointF[serie.Items.Count];
				for (int i = 0;i<serie.Items.Count;i++) {
					float value = serie.Items[i].Value;
					// sums[i] keeps the running total of column i over the series handled so far,
					// and the point takes that total.
					if (stacked) value = sums[i] += value;
					if (IsPercentage()) value /= series.StackedValue(i);
					// Y is measured up from the plot bottom: a value of 20 on a max of 40 with a
					// height of 800 lands at 900 - 400 = 500.
					points[s][i] = new PointF(LeftMargin + i*step,GraphBottom - value*GraphHeigth/max);
				}
			}
			return points;
		}
		protected void SetScale(SizeF size,Graphics Graphic) {
			// Resetting first stops repeated Draw calls from compounding the scale; a 500 by 400
			// target gives factors of 0.5 and 0.4.
			Graphic.ResetTransform();
			Graphic.ScaleTransform(size.Width / padWidth,size.Height / padHeight,MatrixOrder.Append);
		}
		protected void DrawChartBackGround(Graphics Graphic) {
			Graphic.FillRectangle(CurrentBrush(parent.ChartBackColor),LeftMargin,TopMargin,GraphWidth,GraphHeigth);			
			Graphic.DrawRectangle(CurrentPen(Color.Black),LeftMargin,TopMargin,GraphWidth,GraphHeigth);
		}
		protected virtual void DrawGraphics(Graphics Graphic) {
		}
		protected virtual bool CanDrawLabelGrid() {
			return true;
		}
		/// <summary>
		/// Rounds max up to a multiple of 1, 0.5 or 0.2 times a power of ten and records the label
		/// count. Example: 37 becomes 37.37 and is scaled to 0.3737 with mult 100. That falls in
		/// the 0.2 to 0.5 branch, which rounds it to 0.4 with 8 labels and returns 40, setting
		/// niceMax to 40 and niceMult to 1.
		/// </summary>
		protected float GetNiceMax(float max) {
			float niceValue;
			float mult = 1;
			// Zero or a negative max would never reach 0.1..1 below, so it takes the scale of 1.
			if (max <= 0) max = 1;
			max *= 1.01f;
			// Brings max into 0.1..1 and keeps the power of ten in mult.
			while (max > 1.0 || max < 0.1) 
				if (max > 1) {
					max /= 10;
					mult *= 10;
				}
				else {
					max *= 10;
					mult /= 10;
				}
			int nrOfLabels = 0;
			if (max > 0.5) {
				niceValue = (Convert.ToSingle(Math.Floor(max*10))+1f)/10;
				nrOfLabels = Convert.ToInt32(niceValue*10);
			}
			else 	if (max > 0.2) {
				niceValue = (Convert.ToSingle(Math.Floor(max*20))+1f)/20;
				nrOfLabels = Convert.ToInt32(niceValue*20);
			}
			else {
				niceValue = (Convert.ToSingle(Math.Floor(max*50))+1f)/50;
				nrOfLabels = Convert.ToInt32(niceValue*50);
			}
			// niceMax is niceValue in hundredths and niceMult scales it back, so their product
			// equals the returned value; ToInt32 rounds, so 0.4f gives exactly 40.
			niceMult = mult/100;
			niceMax = Convert.ToInt32(niceValue * 100);
			niceNrOfLabels = nrOfLabels;
			return niceValue*mult;
		}
		protected void DrawLabels(Graphics Graphic) {
			if (!CanDrawLabelGrid()) return;
			DrawLabelsX(Graphic);
			if (IsPercentage())
				DrawLabelsPercentageY(Graphic);
			else
				DrawLabelsY(Graphic);
		}
		protected void DrawLabelsPercentageY(Graphics Graphic) {
			if (!parent.CategoryY.Visible) return;
			float yOffset = GraphHeigth / 10;
			float y = TopMargin;
			Brush brush = CurrentBrush(parent.CategoryY.ForeColor);
			Font font = new Font("Arial",9);
			int number = 100;
			for (int i = 0;i<=10;i++) {
				string text = number.ToString()+"%";
				SizeF size = Graphic.MeasureString(text,font);
				float yy = y - size.Height/2;
				Graphic.DrawString(text,font,brush,new RectangleF(LeftMargin-size.Width,yy,size.Width,size.Height));
				y += yOffset;
				number -= 10;
			}
			font.Dispose();
		}
		protected void DrawLabelsY(Graphics Graphic){
			if (!parent.CategoryY.Visible) return;
			int nrOfLabels = niceNrOfLabels;
			if (nrOfLabels == 0) return;
			float yOffset = GraphHeigth / nrOfLabels;
			float y = TopMargin;
			Brush brush = CurrentBrush(parent.CategoryY.ForeColor);
			Font font = new Font("Arial",18);
			int number = niceMax;
			// niceMax is a whole multiple of the label count, so decr comes out at exactly 10, 5
			// or 2 depending on the GetNiceMax branch, and the last label reaches 0; for 37 the
			// labels read 40, 35 ... 0.
			int decr = number / nrOfLabels;
			for (int i = 0;i<=nrOfLabels;i++) {
				string text = (number * niceMult).ToString();
				SizeF size = Graphic.MeasureString(text,font);
				float yy = y - size.Height/2;
				Graphic.DrawString(text,font,brush,new RectangleF(LeftMargin-size.Width,yy,size.Width,size.Height));
				y += yOffset;
				number -= decr;
			}
			font.Dispose();
		}
		protected void DrawLabelsX(Graphics Graphic) {
			if (!parent.CategoryX.Visible) return;
			if (parent.CategoryX.Items.Count == 0) return;
			// Draws one label per category. When the X grid count equals the column count, as the
			// base count does, labels are centred in their slots; otherwise, with n - 1 gaps for
			// lines and areas, they are centred on the grid lines. A count of 0, as with a single
			// value on a line chart, draws nothing.
			int nrOfLabels = NumberOfGridLinesX();
			if (nrOfLabels == 0) return;
			int serieLength = parent.Series.MaximumSerieCount;
			float xOffset = GraphWidth / nrOfLabels;
			float x = LeftMargin;
			float yy = 10 + GraphBottom;
			Brush brush = new SolidBrush(parent.CategoryX.ForeColor);
			Font font = new Font("Arial",18);
			foreach (ChartCategory category in parent.CategoryX.Items) {
				SizeF size;
				float xx = 0;
				if (serieLength == nrOfLabels) {
					size = Graphic.MeasureString(category.Value.ToString(),font,new SizeF(xOffset,100));
					xx = x + (xOffset - size.Width)/2;
				}
				else {
					size = Graphic.MeasureString(category.Value.ToString(),font);
					xx = x - size.Width/2;
				}
				Graphic.DrawString(category.Value.ToString(),font,brush,
					new RectangleF(xx,
					yy,size.Width,100));
				x += xOffset;
			}
			brush.Dispose();
			font.Dispose();
		}
		protected virtual bool IsPercentage() {
			return false;
		}
		protected void DrawGridLines(Graphics Graphic) {
			if (!CanDrawLabelGrid()) return;
			DrawGridLinesX(Graphic);
			if (IsPercentage())
				DrawGridLinesPercentageY(Graphic);
			else
				DrawGridLinesAutoY(Graphic);
		}
		protected void DrawGridLinesAutoY(Graphics Graphic){
			DrawGridLinesY(Graphic,niceNrOfLabels);
		}
		protected void DrawGridLinesPercentageY(Graphics Graphic){
			DrawGridLinesY(Graphic,10);
		}
		protected void DrawGridLinesY(Graphics Graphic, int nrOfGridLines){
			if (nrOfGridLines == 0) return;
			float gridLineOffset = GraphHeigth / nrOfGridLines;
			float y = TopMargin;
			float toX2 = 0;
			float toX1 = 0;
			// Small draws 5-unit ticks left of the plot; Few and Many are handled alike, running
			// from the tick start across the whole plot.
			switch (parent.CategoryY.GridLineStyle) {
				case ChartGridLineStyle.None: return;
				case ChartGridLineStyle.Small: 
					toX2 = LeftMargin;
					toX1 = LeftMargin-5;
					break;
				case ChartGridLineStyle.Few:
				case ChartGridLineStyle.Many: 
					toX2 = LeftMargin + GraphWidth;
					toX1 = LeftMargin-5;
					break;
			}
			Pen gridPen = new Pen(parent.CategoryY.GridLineColor);
			gridPen.DashStyle = parent.CategoryY.LineDashStyle;
			for (int i = 0;i<= nrOfGridLines;i++) {
				Graphic.DrawLine(gridPen,toX1,y,toX2,y);
				y += gridLineOffset;
			}
			gridPen.Dispose();
		}
		protected virtual int NumberOfGridLinesX() {
			return parent.Series.MaximumSerieCount;
		}
		protected void DrawGridLinesX(Graphics Graphic){
			int nrOfGridLines = NumberOfGridLinesX();
			if (nrOfGridLines == 0) return;
			float gridLineOffset = GraphWidth / nrOfGridLines;
			float x = LeftMargin;
			float toY1 = 0;
			float toY2 = 0;
			switch (parent.CategoryX.GridLineStyle) {
				case ChartGridLineStyle.None: return;
				case ChartGridLineStyle.Small: 
					toY1 = GraphBottom;
					toY2 = GraphBottom+5;
					break;
				case ChartGridLineStyle.Few:
				case ChartGridLineStyle.Many: 
					toY1 = TopMargin;
					toY2 = GraphBottom+5;
					break;
			}
			Pen gridPen = new Pen(parent.CategoryX.GridLineColor);
			gridPen.DashStyle = parent.CategoryX.LineDashStyle;
			for (int i = 0;i<= nrOfGridLines;i++) {
				Graphic.DrawLine(gridPen,x,toY1,x,toY2);
				x += gridLineOffset;
			}
			gridPen.Dispose();
		}
		/// <summary>
		/// Returns the cached pen and replaces it only when the colour changes. The earlier pen is
		/// then disposed, so a returned pen must be used before the next call with another colour.
		/// </summary>
		protected static Pen CurrentPen(Color color) {
			if (color != currentPenColor) {
				currentPen.Dispose();
				currentPen = new Pen(color);
				currentPenColor = color;
			}
			return currentPen;
		}
		protected static Brush CurrentBrush(Color color) {
			if (color != currentBrushColor) {
				currentBrush.Dispose();
				currentBrush = new SolidBrush(color);
				currentBrushColor = color;
			}
			return currentBrush;
		}
	}
}
