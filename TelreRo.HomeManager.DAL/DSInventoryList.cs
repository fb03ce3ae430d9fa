using System;
using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// The assets of the data file (AssetID, Description, Location), filtered as the forms ask. A
	/// new or changed row's Location text finds its Location_ID.
	/// </summary>
	public class DSInventoryList : HMDataSet
	{
		internal const string AssetTables = "(tblAssets LEFT JOIN tblLocation ON tblAssets.Location_ID = tblLocation.LocationID)" +
			" LEFT JOIN tblCategory ON tblAssets.Category_ID = tblCategory.CategoryID";

		public DSInventoryList() : this(FormFilterMode.All, string.Empty)
		{
		}

		public DSInventoryList(FormFilterMode formFilterMode, string searchText) : base(AppConfiguration.FileName)
		{
			string where = Filter(formFilterMode);
			this.Fill("tblAssets", "SELECT tblAssets.AssetID, tblAssets.Description, tblLocation.Description AS Location FROM " +
				AssetTables + where, FilterValues(where, searchText));
			this.insertcommand = "INSERT INTO tblAssets (Description, Location_ID) VALUES (?, (SELECT LocationID FROM tblLocation WHERE Description = ?))";
			this.insertcolumns = new string[] {"Description", "Location"};
			this.updatecommand = "UPDATE tblAssets SET Description = ?, Location_ID = (SELECT LocationID FROM tblLocation WHERE Description = ?) WHERE AssetID = ?";
			this.updatecolumns = new string[] {"Description", "Location", "AssetID"};
			this.deletecommand = "DELETE FROM tblAssets WHERE AssetID = ?";
			this.SetKey("AssetID");
		}

		/// <summary>
		/// The WHERE clause of a filter mode over AssetTables; Search takes % and _ as typed.
		/// </summary>
		internal static string Filter(FormFilterMode formFilterMode)
		{
			switch (formFilterMode)
			{
				case FormFilterMode.ByCategory:
					return " WHERE tblCategory.Description = ?";
				case FormFilterMode.ByLocation:
					return " WHERE tblLocation.Description = ?";
				case FormFilterMode.NotAssigned:
					return " WHERE tblLocation.LocationID IS NULL";
				case FormFilterMode.Search:
					return " WHERE tblAssets.Description LIKE ?";
				default:
					return string.Empty;
			}
		}

		internal static object[] FilterValues(string where, string searchText)
		{
			return where.IndexOf('?') >= 0 ? new object[] {searchText} : new object[0];
		}
	}
}
