using System;
using System.Collections;

namespace BrasaTia.Drawing.Chart
	{
	/// <summary>
	/// Description résumée de ChartCategoryCollection.
	/// </summary>
	[Serializable()]
	public class ChartCategoryCollection : CollectionBase
	{
		/// <summary>
		/// Used to store a reference to the ChartCategories that this collection is
		/// a member of.  If this collection is a member of a ChartCategories then the
		/// Refresh event will be fired when this collection is modified.
		/// </summary>
		private ChartCategories parent;

		public ChartCategoryCollection(ChartCategories parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// The Refresh method simply calls the Refresh method in the class that
		/// holds this collection.  That class would then fire an event to
		/// indicate that the user interface needs refreshing.
		/// </summary>

		protected internal void Refresh()
		{
			if  (parent != null)
				parent.Refresh();
		}

		/// <summary>
		/// Copies get no parent, so they never refresh; each copied item's parent is pointed here
		/// while it stays in the source list.
		/// </summary>
		public ChartCategoryCollection(ChartCategoryCollection value)
		{
			this.AddRange(value);
		}

		public ChartCategoryCollection(ChartCategory[] value)
		{
			this.AddRange(value);
		}

		/// <summary>
		/// indexer
		/// </summary>
		public ChartCategory this[int index]
		{
			get
			{ return ((ChartCategory)(List[index])); }
			// Assigning through the indexer neither sets the item's parent nor calls Refresh.
			set
			{ List[index] = value; }
		}

		public int Add(ChartCategory value)
		{
			// Linked before insertion so the item already points here when Refresh runs; a null
			// value throws here, leaving the list unchanged.
			value.parent = this;
			int i = List.Add(value);
			Refresh();
			return i;
		}

		public void AddRange(ChartCategory[] value)
		{
			// Refresh runs once per added item, not once for the whole range.
			for (int i = 0; (i < value.Length); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}

		public void AddRange(ChartCategoryCollection value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}

		public bool Contains(ChartCategory value)
		{
			return List.Contains(value);
		}

		public void CopyTo(ChartCategory[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(ChartCategory value)
		{
			return List.IndexOf(value);
		}
		public void Insert(int index, ChartCategory value)
		{
			value.parent = this;
			List.Insert(index, value);
			Refresh();
		}

		public ChartCategoryEnumerator GetEnumerator()
		{
			return new ChartCategoryEnumerator(this);
		}

		public void Remove(ChartCategory value)
		{
			// Cleared first: if value is not in the list, List.Remove throws and Refresh is
			// skipped.
			value.parent = null;
			List.Remove(value);
			Refresh();
		}

		/**************************************
		 * Enumerator
		 *************************************/
		public class ChartCategoryEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			/// <summary>
			/// Wraps the list's own enumerator, so changing the collection while enumerating makes
			/// later MoveNext calls throw.
			/// </summary>
			public ChartCategoryEnumerator(ChartCategoryCollection mappings)
			{
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			public ChartCategory Current
			{
				get
				{
					return ((ChartCategory)(baseEnumerator.Current));
				}
			}
			object IEnumerator.Current
			{
				get
				{
					return baseEnumerator.Current;
				}
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			bool IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

			void IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
