/*
 * Grouped bar chart: Calculate builds one rectangle per value in pad units. DrawGraphics fills
 * each rectangle in the series back colour, outlines it in the fore colour, then clears the list.
 * Each column gets an equal slot of the plot width, and the bars of the series stand side by side
 * inside it.
 */
using System;
using System.Collections;
using System.Drawing;

namespace BrasaTia.Drawing.Chart {

/// <summary>
/// ChartTypeBar class provides functionality to display bars.
/// </summary>
	public class ChartTypeBar:ChartType {
		protected class rectangle {
			public Color lineColor;
			public Color fillColor;
			public float x;
			public float y;
			public float width;
			public float height;
			public rectangle(Color fillColor, Color lineColor, float X, float Y, float Width, float Height) {
				this.lineColor = lineColor;
				this.fillColor = fillColor;
				x = X;
				y = Y;
				width = Width;
				height = Height;
			}
			public void Draw(Graphics Graphic) {
				Graphic.FillRectangle(CurrentBrush(fillColor), x, y, width, height);
				Graphic.DrawRectangle(CurrentPen(lineColor), x, y, width, height);
			}
		}
		/// <summary>
		/// Emptied once drawn, so the next Calculate starts again from no bars.
		/// </summary>
		protected ArrayList rectangles;
		public ChartTypeBar(Chart Parent):base(Parent) {
			rectangles = new ArrayList();
		}
		protected override void Calculate(Graphics Graphic) {
			ChartSeries series = parent.Series;
			float min;
			float max;
			if (!series.MinMaxValue(out min,out max)) return;
			max = GetNiceMax(max);			
			int nrOfSeries = series.Items.Count;
			float widthPartition = GraphWidth / series.MaximumSerieCount;
			float heightMult = GraphHeigth / max;
			// Bar width is the slot divided by the series count plus two, and the group is
			// centred: with a slot of 250 and 3 series each bar is 50 wide and the group starts 50
			// into the slot.
			float width = widthPartition / (series.Items.Count + 2);
           float x = LeftMargin + (widthPartition - (width * series.Items.Count)) / 2;
			float xOff = 0;
			foreach (ChartSerie serie in series.Items) {
				float xActual = x + xOff;
				foreach (ChartValue value in serie.Items) {
					float heigth = value.Value * heightMult;
					rectangles.Add(new rectangle(serie.BackColor,serie.ForeColor,xActual,GraphBottom-heigth,width,heigth));
					xActual += widthPartition;
				}
				xOff += width;
			}
		}
		protected override void DrawGraphics(Graphics Graphic) {
			foreach (rectangle rect in rectangles) rect.Draw(Graphic);
			rectangles.Clear();
		}
	}
}
