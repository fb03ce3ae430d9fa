namespace BrasaTia.Drawing.Chart {
	/// <summary>
	/// Lines stacked: each series drawn at its running sum over the series before it.
	/// </summary>
	public class ChartTypeLinesStacked:ChartTypeLine{
		public ChartTypeLinesStacked(Chart Parent):base(Parent) {
		}
		/// <summary>
		/// Each series stands on the ones before it.
		/// </summary>
		protected override void Calculate(System.Drawing.Graphics Graphic) {
			AddLines(CalculatePoints(true));
		}
		protected override void DrawGraphics(System.Drawing.Graphics Graphic) {
			foreach (line single in lines)
				single.Draw(Graphic);
		}
	}
}
