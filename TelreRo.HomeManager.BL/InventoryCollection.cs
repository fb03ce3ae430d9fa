/*
 * Keeps a list of inventory summary items over the first table of a DataSet, with a cursor for
 * stepping through them. Each constructor sets the DataSet, then LoadFromDataset wraps every
 * existing row in an item. Add and Remove change the table as well as the list.
 * CommitChangesToDatabase hands the whole DataSet to DSInventoryList.Save and then raises Updated.
 * CurrentPosition is clamped on every set, and each list removal clamps it again.
 */
using System;
using System.Collections;
using System.Data;
using TelreRo.HomeManager.DAL;

namespace TelreRo.HomeManager.BL
{
	public class InventoryCollection : CollectionBase, IDisposable
	{
		#region Member Variables
		/// <summary>
		/// Index of the current item; writes from outside go through the clamping CurrentPosition
		/// setter, and only Clear assigns the field directly.
		/// </summary>
		private int currentposition;
		private DataSet inventorylistdataset;
		#endregion

		#region Processing Events
		public event EventHandler Updated;
		#endregion

		#region Constructors
		/// <summary>
		/// Uses the caller's DataSet as it is, so edits to the list land in that DataSet, and
		/// Dispose disposes it.
		/// </summary>
		public InventoryCollection(DataSet inventoryListDataSet) 
		{ 
			inventorylistdataset = inventoryListDataSet; 
			LoadFromDataset();
		}
		public InventoryCollection(FormFilterMode formFilterMode, String searchText) 
		{
			inventorylistdataset = new DSInventoryList(formFilterMode, searchText);
			LoadFromDataset();
		}
		public InventoryCollection() 
		{
			inventorylistdataset = new DSInventoryList();
			LoadFromDataset();
		}
		#endregion

		#region Loading and Saving Code
		private void LoadFromDataset()
		{
			foreach(DataRow r in inventorylistdataset.Tables[0].Rows) 
			{
				this.List.Add(new InventorySummaryItem(r));
			}
		}
		/// <summary>
		/// Save receives this collection's DataSet with all its added, changed and deleted rows;
		/// the new DSInventoryList is only used to call Save. Updated fires with null event args
		/// after Save returns.
		/// </summary>
		public void CommitChangesToDatabase() 
		{
			DSInventoryList l = new DSInventoryList();
			l.Save(this.inventorylistdataset);
			if(this.Updated != null)
				this.Updated(this, null);
		}
		#endregion Loading and Saving Code

		#region Public Accessors
		public int CurrentPosition 
		{
			get { return this.currentposition; }
			// Clamps into 0..Count-1: with Count 3, setting 7 stores 2 and setting -4 stores 0.
			set 
			{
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
		public InventorySummaryItem CurrentInventorySummaryItem 
		{
			get 
			{
				if(this.Count > 0) return this[this.CurrentPosition];
				return null;
			}
		}
		#endregion
		#region Public Methods
		public bool Next() 
		{
			// With Count 3 and position 2, the test 3 < 3 fails, so the position stays and false
			// is returned.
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
			// Count has already dropped, so passing the old position back through the setter pulls
			// it into range: position 2 of 3 becomes 1 after a removal.
			this.CurrentPosition = this.currentposition;
			base.OnRemoveComplete (index, value);
		}

		#region List Implementation Methods
		public void CopyTo(InventorySummaryItem[] array, int index) 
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

		public InventorySummaryItem this[int index] 
		{
			get { return (InventorySummaryItem) this.List[index]; }
			set { this.List[index] = value; }
		}

		public void Insert(int index, InventorySummaryItem value) 
		{
			// Add writes the row; the item then moves from the end of the list to index.
			this.InnerList.RemoveAt(this.Add(value));
			this.List.Insert(index, value);
		}

		public void Remove(InventorySummaryItem value) 
		{
			if (value == null) 
			{
				throw new ArgumentNullException("value");
			}
			this.List.Remove(value);
			// After the list removal, the row is found with a filter such as "AssetID = 12" and
			// Delete is called on it, so the change waits in the DataSet for
			// CommitChangesToDatabase.
			DataRow[] rows = this.inventorylistdataset.Tables[0].Select("AssetID = " + value.AssetId);
			rows[0].Delete();
		}

		public bool Contains(InventorySummaryItem value) 
		{
			return this.List.Contains(value);
		}

		public void Clear() 
		{
			// base.Clear does not raise OnRemoveComplete, so the position is reset here instead.
			this.currentposition = 0;
			base.Clear();
		}

		public int IndexOf(InventorySummaryItem value) 
		{
			return this.List.IndexOf(value);
		}

		public int Add(InventorySummaryItem value) 
		{
			// If there is no instance, throw an error.
			if (value == null) 
			{
				throw new ArgumentNullException("value");
			}

			// Only Description and Location are copied into the new row; every other column keeps
			// the value NewRow gives it.
			DataRow newrow = inventorylistdataset.Tables[0].NewRow();
			newrow["Description"] = value.Description;
			newrow["Location"] = value.Location;
			inventorylistdataset.Tables[0].Rows.Add(newrow);
			// From now on the item reads and writes the row that Save writes.
			value.drinventorysummaryitem = newrow;

			// Return the item to the list.
			return this.List.Add(value);
		}

		public bool IsFixedSize 
		{
			get { return this.List.IsFixedSize; }
		}

		public void Dispose() 
		{
			if(this.inventorylistdataset != null) 
			{
				this.inventorylistdataset.Dispose();
				GC.SuppressFinalize(this);
			}
		}
		#endregion
	}
}
