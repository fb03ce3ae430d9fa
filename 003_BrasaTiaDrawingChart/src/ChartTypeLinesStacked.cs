namespace BrasaTia.Drawing.Chart {
	/// <summary>
	/// Draws the same as ChartTypeLine; only the class differs.
	/// </summary>
	public class ChartTypeLinesStacked:ChartTypeLine{
		public ChartTypeLinesStacked(Chart Parent):base(Parent) {
		}
		protected override void DrawGraphics(System.Drawing.Graphics Graphic) {
			foreach (line single in lines)
				single.Draw(Graphic);
		}
	}
}
