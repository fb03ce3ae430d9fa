using System;
using System.Drawing;
using System.Threading.Tasks;
using BrasaTia.Drawing.Chart;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
	/// <summary>
	/// Charts drawn through Chart.Draw on a 1000 by 1000 bitmap, where a pad unit is a pixel: the
	/// plot runs from x 150 to 900 and from y 100 (top) to 900 (bottom).
	/// </summary>
	public class ChartTests
	{
		private static Bitmap draw(ChartTypes chartType, params float[][] series)
		{
			Chart chart = new Chart();
			Color[] colors = {Color.Red, Color.Blue};
			for (int i = 0; i < series.Length; i++) chart.Series.Items.Add(new ChartSerie(colors[i], colors[i], series[i]));
			chart.ChartType = chartType;
			Bitmap bitmap = new Bitmap(1000, 1000);
			using (Graphics graphics = Graphics.FromImage(bitmap)) chart.Draw(bitmap.Size, graphics);
			return bitmap;
		}

		/// <summary>
		/// The colour found within two pixels of (x, y), if it is one of the series colours.
		/// </summary>
		private static string colorNear(Bitmap bitmap, int x, int y)
		{
			for (int dx = -2; dx <= 2; dx++)
				for (int dy = -2; dy <= 2; dy++)
				{
					Color c = bitmap.GetPixel(x + dx, y + dy);
					if (c.ToArgb() == Color.Red.ToArgb()) return "Red";
					if (c.ToArgb() == Color.Blue.ToArgb()) return "Blue";
				}
			return "none";
		}

		[Fact]
		public void LineAndAreaChartsDrawTheSeriesWhereTheValuesFall()
		{
			// 10, 20, 30 on a nice maximum of 35: the middle point at x 525, y 900 - 20 * 800 / 35.
			Bitmap line = draw(ChartTypes.Line, new float[] {10, 20, 30});
			Assert.Equal("Red", colorNear(line, 525, 443));
			Assert.Equal("none", colorNear(line, 525, 700));
			Bitmap area = draw(ChartTypes.Area, new float[] {10, 20, 30});
			Assert.Equal("Red", colorNear(area, 525, 700));
			Assert.Equal("none", colorNear(area, 525, 400));
		}

		[Fact]
		public void StackedAndPercentChartsStackTheSeries()
		{
			// Stacked totals of 30 on a nice maximum of 35: red up to y 671, blue from there to y 214.
			Bitmap stacked = draw(ChartTypes.AreaStacked, new float[] {10, 10, 10}, new float[] {20, 20, 20});
			Assert.Equal("Red", colorNear(stacked, 525, 800));
			Assert.Equal("Blue", colorNear(stacked, 525, 400));
			Assert.Equal("none", colorNear(stacked, 525, 180));
			// Lines of 12 and 12 + 21 on 35, off the grid lines: at y 626 and y 146.
			Bitmap lines = draw(ChartTypes.LineStacked, new float[] {12, 12, 12}, new float[] {21, 21, 21});
			Assert.Equal("Red", colorNear(lines, 525, 626));
			Assert.Equal("Blue", colorNear(lines, 525, 146));

			// Shares of each column: red 10/40, 20/40, 30/40, blue on top up to 100%.
			Bitmap percent = draw(ChartTypes.Area100Pct, new float[] {10, 20, 30}, new float[] {30, 20, 10});
			Assert.Equal("Blue", colorNear(percent, 525, 104));
			Assert.Equal("Blue", colorNear(percent, 525, 450));
			Assert.Equal("Red", colorNear(percent, 525, 550));
			Assert.Equal("Red", colorNear(draw(ChartTypes.Line100Pct, new float[] {10, 20, 30}, new float[] {30, 20, 10}), 525, 500));
		}

		[Fact]
		public void PieOfAPositiveAndANegativeValueCoversTheCircleOnce()
		{
			// 3 and -1 sweep 270 and 90 degrees clockwise from the x axis, in Red and Green.
			Chart chart = new Chart();
			chart.Series.Items.Add(new ChartSerie(Color.Red, Color.Red, new float[] {3, -1}));
			Assert.Equal(4f, chart.Series.TotalAbsValue());
			Assert.Equal(4f, chart.Series.Items[0].TotalAbsValue());
			chart.ChartType = ChartTypes.Pie;
			Bitmap pie = new Bitmap(1000, 1000);
			using (Graphics graphics = Graphics.FromImage(pie)) chart.Draw(pie.Size, graphics);
			// The circle's centre is at (525, 475), its radius 375.
			Assert.Equal(Color.Red.ToArgb(), pie.GetPixel(525 - 200, 475 - 150).ToArgb());
			Assert.Equal(Color.Green.ToArgb(), pie.GetPixel(525 + 200, 475 - 150).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), pie.GetPixel(525 + 200, 475 + 150).ToArgb());
		}

		[Fact]
		public void BarChartsStillDraw()
		{
			// One series of three in slots of 250: each bar a third of the slot, centred.
			Bitmap bar = draw(ChartTypes.Bar, new float[] {10, 20, 30});
			Assert.Equal("Red", colorNear(bar, 525, 600));
			Assert.Equal("none", colorNear(bar, 525, 400));
			Assert.Equal("Blue", colorNear(draw(ChartTypes.BarStacked, new float[] {10, 20, 30}, new float[] {5, 5, 5}), 525, 450));
		}

		[Fact]
		public void ADrawerDrawnAgainShowsOnlyTheNewValues()
		{
			// 10, 20, 30 in slots of 250, then 10, 20 in slots of 375: x 800 is in no bar the second time.
			Chart chart = new Chart();
			chart.Series.Items.Add(new ChartSerie(Color.Red, Color.Red, new float[] {10, 20, 30}));
			ChartTypeBar drawer = new ChartTypeBar(chart);
			Bitmap bitmap = new Bitmap(1000, 1000);
			using (Graphics graphics = Graphics.FromImage(bitmap)) drawer.Draw(bitmap.Size, graphics);
			Assert.Equal("Red", colorNear(bitmap, 800, 850));
			ChartValueCollection values = chart.Series.Items[0].Items;
			values.Remove(values[2]);
			using (Graphics graphics = Graphics.FromImage(bitmap)) drawer.Draw(bitmap.Size, graphics);
			Assert.Equal("none", colorNear(bitmap, 800, 850));
			Assert.Equal("Red", colorNear(bitmap, 700, 850));
		}

		private class countingChart : ucChart
		{
			public int refreshes;

			public override void Refresh()
			{
				this.refreshes++;
				base.Refresh();
			}
		}

		[Fact]
		public void TheControlRepaintsOnChangesToTheChartItShows()
		{
			countingChart control = new countingChart();
			Chart first = control.Chart;
			control.Chart = new Chart();
			int refreshes = control.refreshes;
			first.ChartType = ChartTypes.Pie;
			Assert.Equal(refreshes, control.refreshes);
			control.Chart.ChartType = ChartTypes.Pie;
			Assert.Equal(refreshes + 1, control.refreshes);
		}

		[Fact]
		public void PieOfZeroValuesDrawsNoSlice()
		{
			Bitmap pie = draw(ChartTypes.Pie, new float[] {0, 0});
			Assert.Equal("none", colorNear(pie, 525, 475));
			Assert.Equal("none", colorNear(pie, 700, 475));
		}

		[Fact]
		public async Task BarChartOfZeroValuesFinishesDrawing()
		{
			// A largest value of 0 has no power of ten to scale by; the chart must still return.
			Task<Bitmap> drawing = Task.Run(() => draw(ChartTypes.Bar, new float[] {0, 0, 0}));
			Assert.Same(drawing, await Task.WhenAny(drawing, Task.Delay(TimeSpan.FromSeconds(20))));
		}
	}
}
