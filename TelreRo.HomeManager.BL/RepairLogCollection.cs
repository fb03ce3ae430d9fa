/*
 * Holds repair log items read from the first table of a DataSet and keeps a clamped cursor over
 * them. The DataSet is either supplied by the caller or built as a DSRepairLog, optionally for a
 * single asset ID. LoadFromDataset wraps each row in a RepairItem at construction. Add copies an
 * item into a new table row and rebinds the item to it, and Remove drops the item and deletes its
 * row. CommitChangesToDatabase passes the DataSet to DSRepairLog.Save and then raises Updated.
 */
using System;
using System.Collections;
using System.Data;
using TelreRo.HomeManager.DAL;

namespace TelreRo.HomeManager.BL
{
	public class RepairLogCollection : CollectionBase, IDisposable
	{
		#region Member Variables
		private int currentposition;
		private DataSet repairlogdataset;
		#endregion

		#region Processing Events
		public event EventHandler Updated;
		#endregion

		#region Constructors
		public RepairLogCollection(DataSet repairListDataSet) 
		{ 
			repairlogdataset = repairListDataSet; 
			LoadFromDataset();
		}
		/// <summary>
		/// The DSRepairLog built from assetID supplies the rows that LoadFromDataset turns into
		/// items.
		/// </summary>
		public RepairLogCollection(int assetID) 
		{
			repairlogdataset = new DSRepairLog(assetID);
			LoadFromDataset();
		}
		public RepairLogCollection() 
		{
			repairlogdataset = new DSRepairLog();
			LoadFromDataset();
		}
		#endregion

		#region Loading and Saving Code
		private void LoadFromDataset()
		{
			foreach(DataRow r in repairlogdataset.Tables[0].Rows) 
			{
				this.List.Add(new RepairItem(r));
			}
		}
		public void CommitChangesToDatabase() 
		{
			DSRepairLog l = new DSRepairLog();
			l.Save(this.repairlogdataset);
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
				// Count 5 with value 9 stores 4; a value of 0 or less stores 0.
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
		public RepairItem CurrentRepairItem 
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
			// At position 0 nothing moves and false is returned; otherwise the setter lowers the
			// position by one.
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
			// Clamps again after a removal: removing the last of 4 items while at position 3
			// leaves position 2.
			this.CurrentPosition = this.currentposition;
			base.OnRemoveComplete (index, value);
		}

		#region List Implementation Methods
		public void CopyTo(RepairItem[] array, int index) 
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

		public RepairItem this[int index] 
		{
			get { return (RepairItem) this.List[index]; }
			set { this.List[index] = value; }
		}

		public void Insert(int index, RepairItem value) 
		{
			// Add writes the row; the item then moves from the end of the list to index.
			this.InnerList.RemoveAt(this.Add(value));
			this.List.Insert(index, value);
		}

		public void Remove(RepairItem value) 
		{
			if (value == null) 
			{
				throw new ArgumentNullException("value");
			}
			this.List.Remove(value);
			// After the list removal, the row is found with a filter such as "RepairID = 7" and
			// Delete is called on it, so the change waits in the DataSet for
			// CommitChangesToDatabase.
			DataRow[] rows = this.repairlogdataset.Tables[0].Select("RepairID = " + value.RepairId);
			rows[0].Delete();
		}

		public bool Contains(RepairItem value) 
		{
			return this.List.Contains(value);
		}

		public void Clear() 
		{
			this.currentposition = 0;
			base.Clear();
		}

		public int IndexOf(RepairItem value) 
		{
			return this.List.IndexOf(value);
		}

		public int Add(RepairItem value) 
		{
			// If there is no instance, throw an error.
			if (value == null) 
			{
				throw new ArgumentNullException("value");
			}
			
			// If call is logged that does not pertain to an asset we cannot process it...
			if(value.drrepairitem["Asset_ID"] == DBNull.Value)
				throw new InvalidOperationException("Unable to add Repair Item with missing AssetID");

			// Create a new datarow and add these values...
			DataRow newrow = repairlogdataset.Tables[0].NewRow();
			// The Asset_ID check above reads the item's current row, before that row is replaced
			// by newrow; all eight fields are copied through the item's properties.
			newrow["Asset_ID"] = value.AssetId;
			newrow["Materials"] = value.Materials;
			newrow["Problem"] = value.Problem;
			newrow["ProblemDate"] = value.ProblemDate;
			newrow["RepairDate"] = value.RepairDate;
			newrow["Solution"] = value.Solution;
			newrow["LaborCost"] = value.LaborCost;
			newrow["MaterialCost"] = value.MaterialCost;
			repairlogdataset.Tables[0].Rows.Add(newrow);
			// From now on the item reads and writes the row that Save writes.
			value.drrepairitem = newrow;
			
			// Return the item to the list.
			return this.List.Add(value);
		}

		public bool IsFixedSize 
		{
			get { return this.List.IsFixedSize; }
		}

		/// <summary>
		/// Disposes the DataSet even when the caller supplied it through the constructor.
		/// </summary>
		public void Dispose() 
		{
			if(this.repairlogdataset != null) 
			{
				this.repairlogdataset.Dispose();
				GC.SuppressFinalize(this);
			}
		}
		#endregion
	}
}
