/*
 * The chart kinds: plain, stacked and 100% forms of bar, line and area, plus a pie.
 */
namespace BrasaTia.Drawing.Chart {

/// <summary>
/// ChartType enumerator.
/// </summary>
	public enum ChartTypes {
		Bar,
		BarStacked,
		Bar100Pct,
		Line, 
		LineStacked,
		Line100Pct,
		Pie,
		Area,
		AreaStacked,
		Area100Pct
	};
}
