/*
 * Presents the rows of the first table of an appraisal DataSet as a list of AppraisalItem objects,
 * each reading and writing its own DataRow. Add and Remove change the item list and the table
 * together, and CommitChangesToDatabase hands the whole DataSet to DSAppraisalList.Save and then
 * raises Updated. A cursor (CurrentPosition, Next, Previous, CurrentAppraisalItem) walks the list.
 * The CurrentPosition setter clamps the cursor, and removals go back through that setter.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using TelreRo.HomeManager.DAL;

namespace TelreRo.HomeManager.BL
{
	public class AppraisalCollection : CollectionBase, IDisposable
	{
		/// <summary>
		/// Index of the current item. It is changed only through the CurrentPosition setter, which
		/// Next, Previous and OnRemoveComplete all use.
		/// </summary>
		private int							currentposition ;
		private DataSet						appraisallistdataset ;
				
		public event EventHandler				Updated ;

		/// <summary>
		/// Wraps each existing row rather than copying its values, so edits made through an item
		/// change the DataSet that CommitChangesToDatabase saves.
		/// </summary>
		private void LoadFromDataset()
		{
			foreach (DataRow dr in this.appraisallistdataset.Tables[0].Rows)
			{
				this.List.Add(new AppraisalItem(dr));
			}
		}

		public AppraisalCollection( DataSet appraisalListDataSet)
		{
			this.appraisallistdataset = appraisalListDataSet ;		
			LoadFromDataset() ;
		}

		public AppraisalCollection()
		{
			// Starts from whatever rows a newly constructed DSAppraisalList holds.
			appraisallistdataset = new DSAppraisalList() ;
			LoadFromDataset() ;		
		}

		public void CommitChangesToDatabase()
		{
			// A separate DSAppraisalList instance does the saving, given this collection's
			// DataSet. Updated fires only after Save returns without throwing.
			DSAppraisalList dsappraisallist = new DSAppraisalList() ;
			dsappraisallist.Save(this.appraisallistdataset) ;

			if (null != Updated	)
			{
				this.Updated (this, null) ;
			}
		}	 

		public int CurrentPosition
		{
			get
			{
				return this.currentposition ; 
			}
			set
			{
				 // Clamps to 0..Count-1: with Count 4, setting 7 gives 3 and setting -2 gives 0.
				 // On an empty list a positive value gives Count-1, which is -1, so
				 // CurrentAppraisalItem checks Count before indexing.
				 if (value <= 0)
				 {
					 this.currentposition = 0 ;
				 }
				else
				 {
					 if (value >= this.Count)
					 {
						 this.currentposition = (this.Count-1) ;
					 }
					 else
					 {
						 this.currentposition = value ;	 
					 }
				 }
			} 
		}

		public AppraisalItem CurrentAppraisalItem
		{
			get
			{
				if (this.Count == 0)
				{
					return null ;
				}
				
				return this[this.CurrentPosition] ;
			}
		}
		
		public bool Next()
		{
			if (this.CurrentPosition+1 < this.Count )	
			{
				this.CurrentPosition += 1 ;

				return true ;
			}

			return false ;
		}

		public bool Previous()
		{
			if (this.CurrentPosition > 0 )	
			{
				this.CurrentPosition -= 1 ;
				return true ;
			}

			return false ;		
		}
		
		/// <summary>
		/// Reassigning the field runs it through the clamp. For example, with Count 3 and position
		/// 2, removing one item leaves Count 2 and the position becomes 1.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			CurrentPosition = this.currentposition ;
			base.OnRemoveComplete (index, value);
		}

		public void  CopyTo(AppraisalItem[]  array, int index)
		{
			this.List.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return this.List.SyncRoot;
			}
		}

		public bool	IsReadOnly
		{ 
			get{ return false;}
		}

		public AppraisalItem this[int index]
		{
			get
			{
				return (AppraisalItem) this.List[index];
			}
					
			set
			{
				this.List[index] = value;
			}
		}

		public void  Insert(int index, AppraisalItem value)
		{
			// Add writes the row; the item then moves from the end of the list to index.
			this.InnerList.RemoveAt(this.Add(value)) ;
			this.List.Insert(index, value);
		}

		public void Remove(AppraisalItem value)
		{
			#region Guard Clause
			
			if (value == null)
			{
				throw (new ArgumentNullException("value"));
			}

			#endregion
			
			// List.Remove matches through AppraisalItem.Equals, so any item with the same
			// AppraisalId is removed. The first table row with that AppraisalID is marked deleted,
			// so such a row must exist, or indexing datarows[0] throws.
			this.List.Remove(value);

			DataRow[] datarows = this.appraisallistdataset.Tables[0].Select("AppraisalID = " + value.AppraisalId) ;
			datarows[0].Delete() ;
		}

		public bool Contains(AppraisalItem value)
		{
			return this.List.Contains(value);
		}

		/// <summary>
		/// Empties only the item list; the table rows stay, so the next commit deletes nothing.
		/// </summary>
		public void Clear()
		{
			this.currentposition = 0 ;
			base.Clear();
		}

		public int IndexOf(AppraisalItem value)
		{
			return this.List.IndexOf(value);
		}

		public int Add(AppraisalItem value)
		{
			#region Guard Clause
			
			if ( value == null )
			{
				throw new ArgumentNullException("value") ;
			}

			#endregion

			// Only the date and amount are copied into the new row; every other column keeps the
			// table's defaults.
			DataRow dr = appraisallistdataset.Tables[0].NewRow() ;
			dr["AppraisalDate"] = value.AppraisalDate ;
			dr["AppraisalAmount"] = value.AppraisalAmount ;
			
			this.appraisallistdataset.Tables[0].Rows.Add(dr) ;
			// From now on the item reads and writes the row that Save writes.
			value.drappraisalitem = dr ;

			return this.List.Add(value);			
		}

		public bool IsFixedSize
		{
			get { return this.List.IsFixedSize ; }
		}
		
		public void Dispose() 
		{ 
			if (this.appraisallistdataset != null) 
			{ 
				this.appraisallistdataset.Dispose(); 
				GC.SuppressFinalize(this); 
			} 
		}
	}

	/// <summary>
	/// A view over one DataRow: every property reads or writes that row through invariant-culture
	/// conversion, so the item holds no values of its own.
	/// </summary>
	public class AppraisalItem
	{
		internal DataRow drappraisalitem ;
		
		public AppraisalItem(DataRow dr) 
		{
			drappraisalitem = dr ;
		}

		/// <summary>
		/// The row comes from a separate DSAppraisalList and is not added to its table.
		/// AppraisalCollection.Add later copies the date and amount into a row of the collection's
		/// own table and rebinds the item to it.
		/// </summary>
		public AppraisalItem()
		{
			DSAppraisalList ds = new DSAppraisalList() ;
			DataRow dr = ds.Tables[0].NewRow() ;
		
			drappraisalitem = dr ;			
		}

		public DateTime AppraisalDate
		{
			get
			{
				return Convert.ToDateTime(drappraisalitem["AppraisalDate"]
					, System.Globalization.CultureInfo.InvariantCulture ) ;
			}
			set { drappraisalitem["AppraisalDate"] = value ; }	
		}

		public decimal	AppraisalAmount
		{
			get 
			{
				return Convert.ToDecimal(drappraisalitem["AppraisalAmount"]
					, System.Globalization.CultureInfo.InvariantCulture ) ;
			}
			set{ drappraisalitem["AppraisalAmount"] = value ; }
		}

		public int AppraisalId
		{
			get	{	
				return Convert.ToInt32(drappraisalitem["AppraisalID"]
					, System.Globalization.CultureInfo.InvariantCulture ) ;
			}
			set { drappraisalitem["AppraisalID"] = value ; }
		}

		/// <summary>
		/// Identity is the AppraisalId column, so Contains, IndexOf and Remove match items by id
		/// rather than by reference.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is AppraisalItem )
			{
				AppraisalItem item = (AppraisalItem)obj ;

				return this.AppraisalId.Equals(item.AppraisalId) ;
			}
			else
			{
				return false ;
			}
		}

		public override int GetHashCode()
		{
			return this.AppraisalId.GetHashCode() ;
		}



	}
}
