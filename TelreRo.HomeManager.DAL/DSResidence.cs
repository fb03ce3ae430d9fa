/*
 * Loads every residence ordered by HomeID and sets only an update command. HMDataSet.Save
 * therefore writes modified rows and leaves added and deleted rows alone.
 */
using System;
using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// The residences of the data file; changed rows are written back.
	/// </summary>
	public class DSResidence : HMDataSet
	{
		public DSResidence() : base(AppConfiguration.FileName)
		{
			this.Fill("tblResidence", "SELECT * FROM tblResidence ORDER BY HomeID");
			this.updatecommand = "UPDATE tblResidence SET homeDescription = ?, streetAddress = ?, city = ?, state = ?, postalCode = ?, yearBuilt = ?," +
				" interiorSqFt = ?, propertySqFt = ?, bedrooms = ?, bathrooms = ?, garage = ?, notes = ?, insurance = ?, mortgage = ?, warranty = ? WHERE HomeID = ?";
			// The other names follow the SET order, and HomeID comes last to fill the WHERE mark,
			// because the marks bind by position.
			this.updatecolumns = new string[] {"homeDescription", "streetAddress", "city", "state", "postalCode", "yearBuilt", "interiorSqFt",
				"propertySqFt", "bedrooms", "bathrooms", "garage", "notes", "insurance", "mortgage", "warranty", "HomeID"};
		}
	}
}
