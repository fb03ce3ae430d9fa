/*
 * Wraps one inventory DataRow and exposes its Description, Location and AssetID columns as typed
 * properties. Every getter and setter reads or writes that row in place, so changes show up in the
 * row itself. Equality and hashing both rest on the asset id alone.
 */
using System;
using TelreRo.HomeManager.DAL;
using System.Data;
using System.Globalization;

namespace TelreRo.HomeManager.BL
{
	public class InventorySummaryItem
	{
		internal DataRow drinventorysummaryitem;

		public InventorySummaryItem (DataRow dr)
		{
			this.drinventorysummaryitem = dr;
		}

		/// <summary>
		/// Takes a new row with the schema of the first table in a fresh DSInventoryList. NewRow
		/// does not add the row to that table, so it stays detached.
		/// </summary>
		public InventorySummaryItem ()
		{
			DSInventoryList ds = new DSInventoryList();

			DataRow dr = ds.Tables[0].NewRow();

			this.drinventorysummaryitem = dr;
		}

		public string Description
		{
			get
			{
				return this.drinventorysummaryitem["Description"].ToString();
			}
			set
			{
				this.drinventorysummaryitem["Description"] = value;
			}
		}

		public string Location
		{
			get
			{
				return this.drinventorysummaryitem["Location"].ToString();
			}
			set
			{
				this.drinventorysummaryitem["Location"] = value;
			}
		}

        public int AssetId
		{
			get
			{
				// A DBNull AssetID makes Convert.ToInt32 throw InvalidCastException.
				return Convert.ToInt32(this.drinventorysummaryitem["AssetID"], CultureInfo.InvariantCulture);
			}
			set
			{
				this.drinventorysummaryitem["AssetID"] = value;
			}
		}

		public override bool Equals(object obj)
		{
			if (obj is InventorySummaryItem)
			{
				InventorySummaryItem item = (InventorySummaryItem) obj;

                return this.AssetId.Equals(item.AssetId);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Hashes the same value Equals compares, so equal items share a hash.
		/// </summary>
		public override int GetHashCode() 
		{
            return this.AssetId.GetHashCode();
		}

	}
}
