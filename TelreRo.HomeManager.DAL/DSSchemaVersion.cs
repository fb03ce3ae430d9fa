using System;
using System.IO;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// The 'Version' row of a data file's tblServerProperties.
	/// </summary>
	public class DSSchemaVersion : HMDataSet
	{
		public DSSchemaVersion(FileInfo dataFile) : base(dataFile.FullName)
		{
			this.Fill("tblServerProperties", "SELECT spName, spValue FROM tblServerProperties WHERE spName = ?", "Version");
		}
	}
}
