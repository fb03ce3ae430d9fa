/*
 * Draws a bar chart of appraisal amounts into a docked picture box, one bar per appraisal labelled
 * with its short date. LoadAppraisalValues builds a fresh BarGraph sized to the picture box, sets
 * its grid spacing from the last appraisal's amount, renders it through GraphRenderer and swaps
 * the image in. Resizing the control only resizes the picture box and does not redraw the chart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Tools.Graphs;
using Microsoft.Tools.Graphs.Bars;
using TelreRo.HomeManager.DAL;
using TelreRo.HomeManager.BL;

namespace TelreRo.HomeManager
{
	/// <summary>
	/// Summary description for AppraisalChartControl.
	/// </summary>
	public class AppraisalChartControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox1;

		private GraphBase currentGraph = null;
		private BarGraph bg = new BarGraph();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AppraisalChartControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		public void LoadAppraisalValues(AppraisalCollection appraisalList)
		{
			try	{
				// The graph takes the picture box's current size, so a chart drawn before a resize
				// keeps its old dimensions until this method runs again.
				bg = new BarGraph(pictureBox1.Size);
				bg.Color = Color.White;
				bg.ColorGradient = Color.FromArgb(237,235,214);
				bg.GridSpacingValue = 5;

				BarSliceCollection bc = new BarSliceCollection();
				if (appraisalList.Count >0)	{
					// Grid spacing comes from the last item's amount, keeping its first two digits
					// and digit count. Example: 254000 gives "25", so 2.5; Convert.ToInt32 rounds
					// half to even, giving 2; 2 * 10^6 is 2000000, and 1% of that is a spacing of
					// 20000.
					int tmpAppraisalAmount = Convert.ToInt32(appraisalList[appraisalList.Count -1].AppraisalAmount);
					double conv = (Convert.ToDouble(tmpAppraisalAmount.ToString().Substring(0,2))/10);
					int bot = Convert.ToInt32(Math.Round(conv,1));
					int gridsize = Convert.ToInt32(bot * Math.Pow(10,tmpAppraisalAmount.ToString().Length));
					bg.GridSpacingValue = Convert.ToInt32(gridsize*.01);

					foreach (AppraisalItem ai in appraisalList)	{
						bc.Add(new BarSlice(Convert.ToDouble(ai.AppraisalAmount),Color.DarkGreen,Color.LightSeaGreen, ai.AppraisalDate.ToShortDateString()));
					}
				}
				else
					bc.Add(new BarSlice(0, Color.DarkGreen, string.Empty));

				bg.BarSliceCollection = bc;
				bg.Text = ("Appraisal Chart");

				currentGraph = bg;
				// The new image is assigned before the old one is disposed, so the picture box
				// never holds a disposed image.
				Image previous = pictureBox1.Image;
				pictureBox1.Image = GraphRenderer.DrawGraph(currentGraph);
				if (previous != null) previous.Dispose();
			}
			catch{}
		}

		public void ResizeChart() {
			pictureBox1.Size = this.Size;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(280, 232);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// AppraisalChartControl
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.pictureBox1);
			this.Name = "AppraisalChartControl";
			this.Size = new System.Drawing.Size(280, 232);
			this.Resize += new System.EventHandler(this.AppraisalChartControl_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		private void AppraisalChartControl_Resize(object sender, System.EventArgs e)
		{
			ResizeChart();
		}
	}
}
