using System;
using System.Data;
using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// The filtered assets with their category and location (table Asset), each holding its
	/// pictures (table Picture), as the report views read them.
	/// </summary>
	public class DSReportData : HMDataSet
	{
		public DSReportData(FormFilterMode formFilterMode, string searchText) : base(AppConfiguration.FileName)
		{
			this.DataSetName = "ReportData";
			string where = DSInventoryList.Filter(formFilterMode);
			DataTable assets = this.Fill("Asset", "SELECT tblAssets.AssetID, tblAssets.Description, tblCategory.Description AS Category," +
				" tblLocation.Description AS Location FROM " + DSInventoryList.AssetTables + where, DSInventoryList.FilterValues(where, searchText));
			DataTable pictures = this.Fill("Picture", "SELECT Asset_ID, PicturePath FROM tblAssetPictures");
			this.Relations.Add("AssetPicture", assets.Columns["AssetID"], pictures.Columns["Asset_ID"], false).Nested = true;
		}
	}
}
