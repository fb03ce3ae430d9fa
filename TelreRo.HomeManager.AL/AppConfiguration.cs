/*
 * Holds the data file path and raises DataSourceChanged with a null sender and null arguments
 * whenever it is assigned.
 */
using System;

namespace TelreRo.HomeManager.AL
{
	public sealed class AppConfiguration
	{
		private static string filename = string.Empty;

		public static event EventHandler DataSourceChanged;

		private AppConfiguration()
		{
		}

		public static string FileName
		{
			get
			{
				// An empty stored name falls back to a fixed file under the user's Documents
				// folder.
				if (filename.Length > 0)
				{
					return filename;
				}
				else
				{
					return Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) +
						"\\Home Manager\\HomeInvData.hdb"; 
				}
			}
			set 
			{
				filename = value;
				// Raised on every assignment, even when the value is unchanged.
				if (DataSourceChanged != null) DataSourceChanged(null, null);
			}
		}
	}
}
