using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// The entries of the lookup table that LookupField describes, each a LookupField with the key
	/// as Value and the value column as Text. Adding, editing and removing an entry run the saved
	/// queries named by InsertCommand, EditCommand and DeleteCommand, then reload the list.
	/// </summary>
	public class LookupFieldManagerCollection : CollectionBase
	{
		private LookupField lookupfield;
		private string insertcommand;
		private string editcommand;
		private string deletecommand;

		public LookupField LookupField
		{
			get { return this.lookupfield; }
			set { this.lookupfield = value; }
		}

		public string InsertCommand
		{
			get { return this.insertcommand; }
			set { this.insertcommand = value; }
		}

		public string EditCommand
		{
			get { return this.editcommand; }
			set { this.editcommand = value; }
		}

		public string DeleteCommand
		{
			get { return this.deletecommand; }
			set { this.deletecommand = value; }
		}

		public LookupField this[int index]
		{
			get { return (LookupField)this.List[index]; }
		}

		public void Refresh()
		{
			this.InnerList.Clear();
			OleDbConnection connection = new OleDbConnection(HMDataSet.ConnectionString(AppConfiguration.FileName));
			OleDbCommand command = new OleDbCommand("SELECT " + this.lookupfield.KeyFieldName + ", " + this.lookupfield.ValueFieldName +
				" FROM " + this.lookupfield.TableName + " ORDER BY " + this.lookupfield.ValueFieldName, connection);
			try
			{
				connection.Open();
				OleDbDataReader dr = command.ExecuteReader();
				while (dr.Read())
				{
					LookupField entry = new LookupField();
					entry.ValueFieldName = this.lookupfield.ValueFieldName;
					entry.Value = Convert.ToInt32(dr[this.lookupfield.KeyFieldName]);
					entry.Text = dr[this.lookupfield.ValueFieldName].ToString();
					this.InnerList.Add(entry);
				}
				dr.Close();
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Stores entry.Text as a new entry.
		/// </summary>
		public void Add(LookupField entry)
		{
			this.runSavedQuery(this.insertcommand, entry, true, false);
		}

		/// <summary>
		/// Gives the entry whose key is entry.Value the text entry.Text.
		/// </summary>
		public void Edit(LookupField entry)
		{
			this.runSavedQuery(this.editcommand, entry, true, true);
		}

		public void Remove(LookupField entry)
		{
			this.runSavedQuery(this.deletecommand, entry, false, true);
		}

		/// <summary>
		/// Runs a saved query with the entry's text and key as its parameters, in that order.
		/// </summary>
		private void runSavedQuery(string queryName, LookupField entry, bool withValue, bool withKey)
		{
			OleDbConnection connection = new OleDbConnection(HMDataSet.ConnectionString(AppConfiguration.FileName));
			OleDbCommand command = new OleDbCommand(queryName, connection);
			command.CommandType = CommandType.StoredProcedure;
			if (withValue) command.Parameters.AddWithValue(this.lookupfield.ValueParameterName, entry.Text);
			if (withKey) command.Parameters.AddWithValue(this.lookupfield.KeyParameterName, entry.Value);
			try
			{
				connection.Open();
				command.ExecuteNonQuery();
			}
			finally
			{
				connection.Close();
			}
			this.Refresh();
		}
	}
}
