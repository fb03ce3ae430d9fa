namespace BrasaTia.Drawing.Chart {
	/// <summary>
	/// Uses the fixed 0% to 100% axis and grid.
	/// </summary>
	public class ChartTypeArea100Pct:ChartTypeArea {
		public ChartTypeArea100Pct(Chart Parent):base(Parent) {
		}
		protected override bool IsPercentage() {
			return true;
		}
		/// <summary>
		/// Each series stands on the one before it and is filled down to it.
		/// </summary>
		protected override void Calculate(System.Drawing.Graphics Graphic) {
			AddAreas(CalculatePoints(true),true);
		}
		protected override void DrawGraphics(System.Drawing.Graphics Graphic) {
			foreach (area single in areas)
				single.Draw(Graphic);
		}
	}
}
