/*
 * A chart number whose setter calls Refresh on its owning ChartValueCollection, when there is one,
 * after every assignment, including the one made in each constructor.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace BrasaTia.Drawing.Chart {

	[TypeConverter(typeof(ChartValueConverter))]
	public class ChartValue {
		protected internal ChartValueCollection parent;
		private float value;
		public float Value {
			get {
				return value;
			}
			set {
				this.value = value;
				Refresh();
			}
		}
		public ChartValue() {Value = 0;}
		public ChartValue(int Value) {this.Value = Value;}
		public ChartValue(float Value) {this.Value = Value;}
		private void Refresh() {
			if (parent != null)
				parent.Refresh();
		}
		public override string ToString() {
			return value.ToString();
		}
	}
}
