// Example of BrasaTia.Drawing.Chart: a window with a ucChart holding two series over three
// categories, drawn as the chart type named on the command line (Bar when none is given).
using System;
using System.Drawing;
using System.Windows.Forms;
using BrasaTia.Drawing.Chart;

namespace ChartExample
{
	public sealed class ChartExample
	{
		private ChartExample()
		{
		}

		[STAThread]
		public static void Main(string[] args)
		{
			ucChart chart = new ucChart();
			chart.Dock = DockStyle.Fill;
			chart.Chart.SuspendLayout();
			chart.Chart.CategoryX.Items.AddRange(new ChartCategory[] {new ChartCategory("2022"), new ChartCategory("2023"), new ChartCategory("2024")});
			chart.Chart.Series.Items.Add(new ChartSerie(Color.SteelBlue, Color.Navy, new float[] {3, 5, 4}));
			chart.Chart.Series.Items.Add(new ChartSerie(Color.Orange, Color.Brown, new float[] {2, 1, 3}));
			chart.Chart.ChartType = args.Length > 0 ? (ChartTypes)Enum.Parse(typeof(ChartTypes), args[0], true) : ChartTypes.Bar;
			chart.Chart.ResumeLayout();
			Form form = new Form();
			form.Text = "Chart: " + chart.Chart.ChartType;
			form.ClientSize = new Size(480, 360);
			form.Controls.Add(chart);
			Application.Run(form);
		}
	}
}
