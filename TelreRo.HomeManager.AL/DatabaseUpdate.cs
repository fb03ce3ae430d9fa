/*
 * Brings an Access database file up to the schema version reported by App, through Jet OLE DB.
 * Update stores the connection string in a static field, then each private step opens its own
 * connection, runs one UPDATE and closes it. Files below 2.1 first have every condition and status
 * row marked active. The Version row in tblServerProperties is rewritten on every call.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace TelreRo.HomeManager.AL
{
	public class DatabaseUpdate
	{
		private static string filename;
		private static string connectionstring;
		private static System.Data.OleDb.OleDbConnection myConnection;

		public DatabaseUpdate()
		{
		}

		public static void Update(string fileName, float schemaVersion)
		{
			connectionstring = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Password=;User ID=Admin;Data Source=" +
				fileName + ";Mode=Share Deny None";
			filename = fileName;
			// Example: a file at 2.0 runs both activation updates, while one at 2.1 or higher only
			// gets its version rewritten.
			if (schemaVersion < 2.1) 
			{
				UpdateCondition();
				UpdateStatus();
			}
			UpdateSchemaVersion();
		}

		private static void UpdateCondition()
		{
			try 
			{
				string queryString = "UPDATE tblCondition SET tblCondition.Active = True";
				myConnection = new OleDbConnection(connectionstring);
				myConnection.Open();
				OleDbCommand myCommand = new OleDbCommand(queryString, myConnection);
				myCommand.CommandType = System.Data.CommandType.Text;
				myCommand.ExecuteNonQuery();
			}
			finally 
			{
				myConnection.Close();
			}
		}

		private static void UpdateStatus()
		{
			try 
			{
				string queryString = "UPDATE tblStatus SET tblStatus.Active = True";
				myConnection = new OleDbConnection(connectionstring);
				myConnection.Open();
				OleDbCommand myCommand = new OleDbCommand(queryString, myConnection);
				myCommand.CommandType = System.Data.CommandType.Text;
				myCommand.ExecuteNonQuery();
			}
			finally 
			{
				myConnection.Close();
			}
		}

		private static void UpdateSchemaVersion()
		{
			try 
			{
				// Invariant culture keeps the stored value as 2.2 rather than 2,2 under
				// comma-decimal locales.
				string queryString = "UPDATE tblServerProperties SET tblServerProperties.spValue = '"
					+ App.SupportedSchemaVersion.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' WHERE (((tblServerProperties.spName)='Version'));";
				myConnection = new OleDbConnection(connectionstring);
				myConnection.Open();
				OleDbCommand myCommand = new OleDbCommand(queryString, myConnection);
				myCommand.CommandType = System.Data.CommandType.Text;
				myCommand.ExecuteNonQuery();
			}
			finally 
			{
				myConnection.Close();
			}
		}
	}
}
