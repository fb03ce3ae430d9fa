namespace BrasaTia.Drawing.Chart {
	/// <summary>
	/// Uses the fixed percentage axis and grid.
	/// </summary>
	public class ChartTypeLines100Pct:ChartTypeLine {
		public ChartTypeLines100Pct(Chart Parent):base(Parent) {
		}
		protected override bool IsPercentage() {
			return true;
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
