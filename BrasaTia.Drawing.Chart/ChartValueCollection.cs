/*
 * Keeps the ordered ChartValue list of a ChartSerie on top of CollectionBase. Add and Insert point
 * each value's parent at this collection, and Remove sets it to null. Each of these calls then
 * passes a Refresh on to the owning serie when one is set. The nested enumerator returns items
 * typed as ChartValue.
 */
namespace BrasaTia.Drawing.Chart
{
	using System;
	using System.Collections;

	[Serializable]
	public class ChartValueCollection : CollectionBase 
	{
		/// <summary>
		/// Owning serie; it stays null in the copy and array constructors, and then Refresh does
		/// nothing.
		/// </summary>
		protected internal ChartSerie parent;

		public ChartValueCollection(ChartSerie parent) {this.parent=parent;}
		protected internal void Refresh() 
		{
			if (parent!=null) parent.Refresh();
		}
		/// <summary>
		/// Add points each copied value's parent at this new collection while the source collection
		/// still holds the same values.
		/// </summary>
		public ChartValueCollection(ChartValueCollection value) {this.AddRange(value);}
		public ChartValueCollection(ChartValue[] value) {this.AddRange(value);}

		public ChartValue this[int index] 
		{
			get { return ((ChartValue)(List[index]));}
			set { List[index]=value;}
		}

		public int Add(ChartValue value) 
		{
			value.parent=this;
			int ret=List.Add(value);
			this.Refresh();
			return ret;
		}

		public void AddRange(ChartValue[] value) 
		{
			for (int i = 0; ((i < value.Length)); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		/// <summary>
		/// Goes through Add one item at a time, so the serie refreshes once per item: three floats
		/// give three new ChartValues and three refreshes.
		/// </summary>
		public void AddRange(float[] value) 
		{
			for (int i = 0; ((i < value.Length)); i = (i + 1)) 
			{
				this.Add(new ChartValue(value[i]));
			}
		}

		public void AddRange(ChartValueCollection value) 
		{
			for (int i = 0; ((i < value.Count)); i = (i + 1)) 
			{
				Add(value[i]);
			}
		}
		public bool Contains(ChartValue value) {return List.Contains(value);}
		public void CopyTo(ChartValue[] array, int index) {List.CopyTo(array, index);}
		public int IndexOf(ChartValue value) {return List.IndexOf(value);}
		public void Insert(int index, ChartValue value) 
		{
			value.parent=this;
			List.Insert(index, value); 
			this.Refresh();
		}
		public new ChartValueEnumerator GetEnumerator() {return new ChartValueEnumerator(this);}
		public void Remove(ChartValue value) 
		{
			value.parent=null;
			List.Remove(value); 
			this.Refresh();
		}
		public class ChartValueEnumerator : IEnumerator
		{
			IEnumerator baseEnumerator;
			IEnumerable temp;
			public ChartValueEnumerator(ChartValueCollection mappings) 
			{
				this.temp=((IEnumerable)(mappings));
				this.baseEnumerator=temp.GetEnumerator();
			}
			public ChartValue Current 
			{
				get { return ((ChartValue)(baseEnumerator.Current));}
			}
			object IEnumerator.Current 
			{
				get { return baseEnumerator.Current;}
			}
			public bool MoveNext() {return baseEnumerator.MoveNext();}
			bool IEnumerator.MoveNext() {return baseEnumerator.MoveNext();}
			public void Reset() {baseEnumerator.Reset();}
			void IEnumerator.Reset() {baseEnumerator.Reset();}
		}
	}
}
