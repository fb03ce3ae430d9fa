namespace BrasaTia.Drawing.Chart {
	/// <summary>
	/// Draws the same as ChartTypeArea; only the class differs.
	/// </summary>
	public class ChartTypeAreaStacked:ChartTypeArea {
		public ChartTypeAreaStacked(Chart Parent):base(Parent) {
		}
		protected override void DrawGraphics(System.Drawing.Graphics Graphic) {
			foreach (area single in areas)
				single.Draw(Graphic);
		}
	}
}
