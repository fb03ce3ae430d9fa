/*
 * Exposes the schema version stored as text in spValue on the first row of a DSSchemaVersion
 * dataset built for the given data file.
 */
using System;
using System.IO;
using System.Data.OleDb;
using TelreRo.HomeManager.DAL;

namespace TelreRo.HomeManager.BL
{
	public class HMDatabase : IDisposable
	{
		private FileInfo datafile ;
		private float schemaversion ;
		private DSSchemaVersion dsschemaversion ;

		public HMDatabase(string dataFilepath)
		{
			this.DataFile = new FileInfo(dataFilepath) ;
			dsschemaversion = new DSSchemaVersion(this.datafile) ;
		}

		public FileInfo DataFile
		{
			get { return this.datafile ;}
			set { this.datafile = value ;}
		}

		public float SchemaVersion
		{
			get { return Convert.ToSingle(this.dsschemaversion.Tables[0].Rows[0]["spValue"] , System.Globalization.CultureInfo.InvariantCulture) ; }
			// Stores invariant text, so 1.5 is saved as "1.5" under any culture. The getter parses
			// the row again instead of returning the cached field.
			set
			{
				this.schemaversion = value ;
				this.dsschemaversion.Tables[0].Rows[0]["spValue"] = this.schemaversion.ToString(System.Globalization.CultureInfo.InvariantCulture) ;
			}
		}

		public void Dispose() 
		{
			this.dsschemaversion.Dispose();
			GC.SuppressFinalize(this);
		}
	}
}
