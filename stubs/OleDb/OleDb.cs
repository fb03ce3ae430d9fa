// Stand-in for the Jet OLE DB provider (System.Data.OleDb), which Mono does not implement.
// AL, DAL and BL compile this file in, so their Jet code runs unchanged against a SQLite data
// file through Mono.Data.Sqlite. Only the members that the program calls are here.
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal enum OleDbType
	{
		Integer,
		VarChar
	}

	/// <summary>
	/// Opens the file named by the Data Source of a Jet connection string.
	/// </summary>
	internal class OleDbConnection : IDisposable
	{
		private string connectionstring;
		internal SqliteConnection connection;

		public OleDbConnection(string connectionString)
		{
			this.connectionstring = connectionString;
		}

		public void Open()
		{
			string file = Regex.Match(this.connectionstring, "Data Source=([^;]*)").Groups[1].Value.Replace('\\', '/');
			// Jet refuses a missing file; SQLite would create an empty one.
			if (!File.Exists(file))
			{
				throw new FileNotFoundException("Could not find file '" + file + "'.", file);
			}
			this.connection = new SqliteConnection("Data Source=" + file);
			this.connection.Open();
		}

		public void Close()
		{
			if (this.connection != null) this.connection.Close();
		}

		public void Dispose()
		{
			this.Close();
		}
	}

	internal class OleDbParameter
	{
		private object value;

		public OleDbParameter(string name, OleDbType dataType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return this.value; }
		}
	}

	internal class OleDbParameterCollection : CollectionBase
	{
		public OleDbParameter Add(OleDbParameter value)
		{
			this.List.Add(value);
			return value;
		}

		public OleDbParameter AddWithValue(string parameterName, object value)
		{
			return this.Add(new OleDbParameter(parameterName, OleDbType.VarChar, 0, ParameterDirection.Input, true, 0, 0, null, DataRowVersion.Current, value));
		}
	}

	/// <summary>
	/// Binds the parameters to the ? marks by position, as Jet does, and runs a stored procedure
	/// as the saved query of that name kept in the data file's MSysQueries table.
	/// </summary>
	internal class OleDbCommand
	{
		private string commandtext;
		private OleDbConnection connection;
		private CommandType commandtype = CommandType.Text;
		private OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			this.commandtext = cmdText;
			this.connection = connection;
		}

		public CommandType CommandType
		{
			get { return this.commandtype; }
			set { this.commandtype = value; }
		}

		public OleDbParameterCollection Parameters
		{
			get { return this.parameters; }
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = this.BuildCommand())
			{
				return command.ExecuteNonQuery();
			}
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand command = this.BuildCommand())
			{
				return command.ExecuteScalar();
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(this.BuildCommand().ExecuteReader());
		}

		internal SqliteCommand BuildCommand()
		{
			string sql = this.commandtext;
			if (this.commandtype == CommandType.StoredProcedure)
			{
				SqliteCommand query = new SqliteCommand("SELECT QueryText FROM MSysQueries WHERE QueryName = ?", this.connection.connection);
				query.Parameters.Add(new SqliteParameter { Value = sql });
				sql = (string)query.ExecuteScalar();
				if (sql == null) throw new InvalidOperationException("The saved query '" + this.commandtext + "' is not in the data file.");
			}
			// Jet names the updated table's columns as table.column, even after SET.
			Match update = Regex.Match(sql, @"^\s*UPDATE\s+(\w+)", RegexOptions.IgnoreCase);
			if (update.Success)
			{
				sql = Regex.Replace(sql, @"\b" + update.Groups[1].Value + @"\.", string.Empty);
			}
			// Jet's @@IDENTITY is the key of the connection's last insert.
			sql = sql.Replace("@@IDENTITY", "last_insert_rowid()");
			SqliteCommand command = new SqliteCommand(sql, this.connection.connection);
			foreach (OleDbParameter parameter in this.parameters)
			{
				command.Parameters.Add(new SqliteParameter { Value = parameter.Value });
			}
			return command;
		}
	}

	internal class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return this.reader.Read();
		}

		public object this[string name]
		{
			get { return this.reader[name]; }
		}

		public void Close()
		{
			this.reader.Close();
		}
	}

	internal class OleDbDataAdapter
	{
		private OleDbCommand selectcommand;

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			this.selectcommand = selectCommand;
		}

		public int Fill(DataTable dataTable)
		{
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(this.selectcommand.BuildCommand()))
			{
				return adapter.Fill(dataTable);
			}
		}
	}
}
