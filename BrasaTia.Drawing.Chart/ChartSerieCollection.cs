/*
 * Holds ChartSerie items in a list and links each added or inserted item back to this collection
 * through its parent field, clearing that field on removal. After each Add, Insert or Remove,
 * Refresh passes the change to the owning ChartSeries. Collections built from an array or another
 * collection have no owner, so their Refresh does nothing. A typed enumerator wraps the list's own
 * enumerator so foreach yields ChartSerie.
 */
using System;
using System.Collections;

namespace BrasaTia.Drawing.Chart
	{
	/// <summary>
	/// Description résumée de ChartSerieCollection.
	/// </summary>
	[Serializable()]
	public class ChartSerieCollection : System.Collections.CollectionBase
	{
		private ChartSeries parent;

		/// <summary>
		/// Forwards only when an owner was given; with a null parent a change raises nothing.
		/// </summary>
		protected internal void Refresh()
		{
			if  (parent != null)
				parent.Refresh();
		}
	    
		public ChartSerieCollection(ChartSeries parent)
		{
			this.parent=parent;
		}

		public ChartSerieCollection(ChartSerieCollection value)
		{
			this.AddRange(value);
		}

		public ChartSerieCollection(ChartSerie[] value)
		{
			this.AddRange(value);
		}

		/// <summary>
		/// indexer
		/// </summary>
		public ChartSerie this[int index]
		{
			get {return ((ChartSerie)(List[index]));}
			set {List[index] = value;}
		}
	    
		/// <summary>
		/// The back-reference is set before storing, so a null value throws before the list
		/// changes. Returns the new item's index.
		/// </summary>
		public int Add(ChartSerie value)
		{
			value.parent=this;
			int i =  List.Add(value);
			Refresh();
			return i;
		}
	    
		/// <summary>
		/// Goes through Add for each item, so the owner refreshes once per element; an empty array
		/// adds nothing and refreshes nothing.
		/// </summary>
		public void AddRange(ChartSerie[] value)
		{
			foreach (ChartSerie serie in value)
				this.Add(serie);
		}
	    
		public void AddRange(ChartSerieCollection value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
	    
		public bool Contains(ChartSerie value)
		{
			return List.Contains(value);
		}
	    
		public void CopyTo(ChartSerie[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(ChartSerie value)
		{
			return List.IndexOf(value);
		}
	    
		public void Insert(int index, ChartSerie value)
		{
			value.parent=this;
			List.Insert(index, value);
			Refresh();
		}

		public ChartSerieEnumerator GetEnumerator()
		{
			return new ChartSerieEnumerator(this);
		}
	    
		public void Remove(ChartSerie value)
		{
			value.parent=null;
			List.Remove(value);
			Refresh();
		}

		/**************************************
		 * Enumerator
		 *************************************/
		public class ChartSerieEnumerator : IEnumerator
		{
			private IEnumerator	baseEnumerator;
			private IEnumerable		temp;
	        
			public ChartSerieEnumerator(ChartSerieCollection mappings)
			{
				this.temp			= ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}

			public ChartSerie Current
			{
				get { return ((ChartSerie)(baseEnumerator.Current));}
			}

			object IEnumerator.Current
			{
				get { return baseEnumerator.Current;	}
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
