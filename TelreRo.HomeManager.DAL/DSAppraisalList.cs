/*
 * Loads one residence's appraisals, oldest first, into a table that HMDataSet.Save can write back.
 * The SELECT binds App.ResidenceId to its ? mark, and the same id becomes the Home_ID default, so
 * an added row carries it without the form setting it.
 */
using System;
using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// The appraisals of the residence App.ResidenceId; new rows belong to it.
	/// </summary>
	public class DSAppraisalList : HMDataSet
	{
		public DSAppraisalList() : base(AppConfiguration.FileName)
		{
			this.Fill("tblAppraisal", "SELECT AppraisalID, Home_ID, AppraisalDate, AppraisalAmount FROM tblAppraisal WHERE Home_ID = ? ORDER BY AppraisalDate",
				App.ResidenceId).Columns["Home_ID"].DefaultValue = App.ResidenceId;
			this.insertcommand = "INSERT INTO tblAppraisal (Home_ID, AppraisalDate, AppraisalAmount) VALUES (?, ?, ?)";
			// The names follow the order of the ? marks, since OleDb binds parameters by position,
			// not by name.
			this.insertcolumns = new string[] {"Home_ID", "AppraisalDate", "AppraisalAmount"};
			this.updatecommand = "UPDATE tblAppraisal SET AppraisalDate = ?, AppraisalAmount = ? WHERE AppraisalID = ?";
			this.updatecolumns = new string[] {"AppraisalDate", "AppraisalAmount", "AppraisalID"};
			this.deletecommand = "DELETE FROM tblAppraisal WHERE AppraisalID = ?";
			// SetKey has to run after Fill because it reads Tables[0].
			this.SetKey("AppraisalID");
		}
	}
}
