/*
 * Loads the repair rows of every asset, or through the int constructor those of one asset, into a
 * table that HMDataSet.Save writes back. Each constructor fills the table first and calls
 * setCommands after, because SetKey inside it reads Tables[0].
 */
using System;
using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// The repairs of one asset, or of every asset.
	/// </summary>
	public class DSRepairLog : HMDataSet
	{
		private const string Select = "SELECT RepairID, Asset_ID, ProblemDate, RepairDate, Problem, Solution, Materials, MaterialCost, LaborCost FROM tblRepairs";

		public DSRepairLog() : base(AppConfiguration.FileName)
		{
			this.Fill("tblRepairs", Select);
			this.setCommands();
		}

		public DSRepairLog(int assetID) : base(AppConfiguration.FileName)
		{
			// The id binds the one ? mark, so for example new DSRepairLog(7) holds only rows whose
			// Asset_ID is 7.
			this.Fill("tblRepairs", Select + " WHERE Asset_ID = ?", assetID);
			this.setCommands();
		}

		private void setCommands()
		{
			this.insertcommand = "INSERT INTO tblRepairs (Asset_ID, ProblemDate, RepairDate, Problem, Solution, Materials, MaterialCost, LaborCost) VALUES (?, ?, ?, ?, ?, ?, ?, ?)";
			this.insertcolumns = new string[] {"Asset_ID", "ProblemDate", "RepairDate", "Problem", "Solution", "Materials", "MaterialCost", "LaborCost"};
			this.updatecommand = "UPDATE tblRepairs SET ProblemDate = ?, RepairDate = ?, Problem = ?, Solution = ?, Materials = ?, MaterialCost = ?, LaborCost = ? WHERE RepairID = ?";
			// RepairID comes last because it fills the WHERE mark; the ? marks bind by position.
			this.updatecolumns = new string[] {"ProblemDate", "RepairDate", "Problem", "Solution", "Materials", "MaterialCost", "LaborCost", "RepairID"};
			this.deletecommand = "DELETE FROM tblRepairs WHERE RepairID = ?";
			// Added repairs count down from -1 until Save stores the @@IDENTITY value in them.
			this.SetKey("RepairID");
		}
	}
}
