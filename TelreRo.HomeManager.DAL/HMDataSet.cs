using System;
using System.Data;
using System.Data.OleDb;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// Base of the datasets: fills Tables[0] from a query on a Jet data file, and Save writes the
	/// added, changed and deleted rows of another dataset back through the commands set here.
	/// </summary>
	public class HMDataSet : DataSet
	{
		private string filename;
		protected string insertcommand;
		protected string[] insertcolumns;
		protected string updatecommand;
		protected string[] updatecolumns;
		protected string deletecommand;
		protected string keycolumn;

		protected HMDataSet(string fileName)
		{
			this.filename = fileName;
		}

		internal static string ConnectionString(string fileName)
		{
			return "Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;Data Source=" + fileName + ";Mode=Share Deny None";
		}

		/// <summary>
		/// Adds a table named tableName holding the rows of the query, its ? marks bound to values.
		/// </summary>
		protected DataTable Fill(string tableName, string query, params object[] values)
		{
			DataTable table = this.Tables.Add(tableName);
			OleDbConnection connection = new OleDbConnection(ConnectionString(this.filename));
			OleDbCommand command = new OleDbCommand(query, connection);
			foreach (object value in values)
			{
				command.Parameters.AddWithValue("?", value);
			}
			try
			{
				connection.Open();
				new OleDbDataAdapter(command).Fill(table);
			}
			finally
			{
				connection.Close();
			}
			return table;
		}

		/// <summary>
		/// Names the key column of Tables[0]. A new row takes -1, -2 and so on, so that it can be
		/// found and compared before Save gives it the number that the data file gave it.
		/// </summary>
		protected void SetKey(string column)
		{
			this.keycolumn = column;
			DataColumn key = this.Tables[0].Columns[column];
			key.AutoIncrement = true;
			key.AutoIncrementSeed = -1;
			key.AutoIncrementStep = -1;
		}

		/// <summary>
		/// Writes the changed rows of dataSet's first table, an inserted row taking its new key, then
		/// accepts its changes. A row state with no command set here is left alone.
		/// </summary>
		public void Save(DataSet dataSet)
		{
			OleDbConnection connection = new OleDbConnection(ConnectionString(this.filename));
			try
			{
				connection.Open();
				foreach (DataRow row in dataSet.Tables[0].Rows)
				{
					if (row.RowState == DataRowState.Added && this.insertcommand != null)
					{
						this.execute(connection, this.insertcommand, row, DataRowVersion.Current, this.insertcolumns);
						row[this.keycolumn] = new OleDbCommand("SELECT @@IDENTITY", connection).ExecuteScalar();
					}
					else if (row.RowState == DataRowState.Modified && this.updatecommand != null)
						this.execute(connection, this.updatecommand, row, DataRowVersion.Current, this.updatecolumns);
					else if (row.RowState == DataRowState.Deleted && this.deletecommand != null)
						this.execute(connection, this.deletecommand, row, DataRowVersion.Original, new string[] {this.keycolumn});
				}
			}
			finally
			{
				connection.Close();
			}
			dataSet.AcceptChanges();
		}

		private void execute(OleDbConnection connection, string sql, DataRow row, DataRowVersion version, string[] columns)
		{
			OleDbCommand command = new OleDbCommand(sql, connection);
			foreach (string column in columns)
			{
				command.Parameters.AddWithValue(column, row[column, version]);
			}
			command.ExecuteNonQuery();
		}
	}
}
