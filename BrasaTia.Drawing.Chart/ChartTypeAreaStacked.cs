namespace BrasaTia.Drawing.Chart {
	/// <summary>
	/// Areas stacked: each series filled from the series below it up to its running sum.
	/// </summary>
	public class ChartTypeAreaStacked:ChartTypeArea {
		public ChartTypeAreaStacked(Chart Parent):base(Parent) {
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
