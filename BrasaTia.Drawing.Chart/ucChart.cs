/*
 * Hosts a Chart in a user control filled by a docked PictureBox. Painting the box has the chart
 * draw at the box's size onto the paint Graphics. Both a resize of the box and the chart's
 * OnRefresh event make the control repaint through Refresh. The Chart property moves that
 * OnRefresh subscription from the old chart to the new one.
 */
namespace BrasaTia.Drawing.Chart
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;

	public class ucChart : System.Windows.Forms.UserControl
	{

        private PictureBox pbChart;
		private Chart chart;
        private System.ComponentModel.Container components = null;

		public ucChart()
		{
			InitializeComponent();
			Init(); 
		}
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
					components.Dispose();
            }
			base.Dispose( disposing );
        }


		#region Component Designer generated code
        private void InitializeComponent()
        {
			this.pbChart = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pbChart
			// 
			this.pbChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbChart.Name = "pbChart";
			this.pbChart.Size = new System.Drawing.Size(352, 288);
			this.pbChart.TabIndex = 0;
			this.pbChart.TabStop = false;
			this.pbChart.Resize += new System.EventHandler(this.pbChart_Resize);
			this.pbChart.Paint += new System.Windows.Forms.PaintEventHandler(this.pbChart_Paint);
			// 
			// ucChart
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pbChart});
			this.Name = "ucChart";
			this.Size = new System.Drawing.Size(352, 288);
			this.ResumeLayout(false);

        }
		#endregion

		private void Init() 
		{
			chart=new Chart();
			chart.Font=this.Font;
			chart.OnRefresh+=new EventHandler(this.pbChart_Resize);
		}

		private void pbChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (chart!=null) chart.Draw(pbChart.Size, e.Graphics);
		}
		/// <summary>
		/// Serves as both the box's Resize handler and the chart's OnRefresh handler.
		/// </summary>
		private void pbChart_Resize(object sender, EventArgs e) => this.Refresh();
		[Category("Chart") ] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Browsable(true)]
		public Chart Chart 
		{ 
			get {return chart;}
			set 
			{
				// Only the chart shown repaints the control on a change.
				if (chart!=null) chart.OnRefresh-=new EventHandler(this.pbChart_Resize);
				chart=value;
				if (chart!=null) chart.OnRefresh+=new EventHandler(this.pbChart_Resize);
				this.Refresh();
			}
		}
	}
}
