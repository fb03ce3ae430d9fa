/*
 * Loads every row of a DSResidence's first table as a Residence and offers a clamped cursor, Next
 * and Previous navigation, and CommitChangesToDatabase, which passes the DataSet to
 * DSResidence.Save and then raises Updated. Add and Insert change only the list and create no
 * DataSet row, so Save receives only the rows that were loaded.
 */
using System;
using System.Collections;
using System.Data;
using TelreRo.HomeManager.DAL;

namespace TelreRo.HomeManager.BL
{
	public class ResidenceCollection : CollectionBase, IDisposable
	{
		#region Member Variables
		private int currentposition;
		private DataSet residencecollectiondataset;
		#endregion
		#region Processing Events
		public event EventHandler Updated;
		#endregion
		public ResidenceCollection() 
		{
			// The only constructor, so the collection always builds and owns its DSResidence.
			residencecollectiondataset = new DSResidence();
			LoadFromDataset();
		}
		#region Loading and Saving Code
		private void LoadFromDataset()
		{
			foreach(DataRow r in residencecollectiondataset.Tables[0].Rows) 
			{
				this.List.Add(new Residence(r));
			}
		}
		public void CommitChangesToDatabase() 
		{
			DSResidence l = new DSResidence();
			l.Save(this.residencecollectiondataset);
			if(this.Updated != null)
				this.Updated(this, null);
		}
		#endregion Loading and Saving Code

		#region Public Accessors
		public int CurrentPosition 
		{
			get { return this.currentposition; }
			set 
			{
				// Clamps into 0..Count-1: with Count 2, setting 5 stores 1.
				if(value <= 0) 
				{
					this.currentposition = 0;
				}
				else if(value >= this.Count) 
				{
					this.currentposition = this.Count - 1;
				}
				else 
				{
					this.currentposition = value;
				}
			}
		}
		public Residence CurrentResidence 
		{
			get 
			{
				// An empty collection yields null instead of indexing position 0.
				if(this.Count == 0) return null;
				return this[this.CurrentPosition];
			}
		}
		#endregion
		#region Public Methods
		public bool Next() 
		{
			if((this.CurrentPosition+1) < this.Count) 
			{
				this.CurrentPosition += 1;
				return true;
			}
			else 
			{
				return false;
			}
		}
		public bool Previous() 
		{
			if(this.CurrentPosition > 0) 
			{
				this.CurrentPosition -= 1;
				return true;
			}
			else 
			{
				return false;
			}
		}
		#endregion

		protected override void OnRemoveComplete(int index, object value)
		{
			// Count has already dropped, so the setter pulls a now out-of-range position back to
			// the last item.
			this.CurrentPosition = this.currentposition;
			base.OnRemoveComplete (index, value);
		}

		#region List Implementation Methods
		public void CopyTo(Residence[] array, int index) 
		{
			this.List.CopyTo(array, index);
		}

		public object SyncRoot 
		{
			get {return this.List.SyncRoot;}
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public Residence this[int index] 
		{
			get { return (Residence)this.List[index]; }
			set { this.List[index] = value; }
		}

		public void Insert(int index, Residence value) 
		{
			// No row is created here; the item goes straight into the list at index.
			this.List.Insert(index, value);
		}

		public void Remove(RepairItem value) 
		{
		}

		public bool Contains(Residence value) 
		{
			return this.List.Contains(value);
		}

		public void Clear() 
		{ 
			// base.Clear does not raise OnRemoveComplete, so the position is reset here.
			this.currentposition = 0;
			base.Clear(); 
		}

		public int IndexOf(Residence value) 
		{
			return this.List.IndexOf(value);
		}

		public int Add(Residence value) 
		{
			return this.List.Add(value);
		}

		public bool IsFixedSize 
		{
			get { return this.List.IsFixedSize; }
		}

		public void Dispose() 
		{
			// Disposes the DSResidence that this collection created.
			if(this.residencecollectiondataset != null) 
			{
				this.residencecollectiondataset.Dispose();
				GC.SuppressFinalize(this);
			}
		}
		#endregion

	}
}
