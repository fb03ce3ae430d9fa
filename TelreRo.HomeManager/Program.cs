using System;
using System.IO;
using System.Windows.Forms;
using TelreRo.HomeManager.AL;
using TelreRo.HomeManager.BL;

namespace TelreRo.HomeManager
{
	/// <summary>
	/// Starts Home Manager on the data file that AppConfiguration names.
	/// </summary>
	public sealed class Program
	{
		private Program()
		{
		}

		[STAThread]
		public static void Main()
		{
			PrepareDataFile(AppConfiguration.FileName);
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Creates a missing data file (and its folder) from the blank one beside the program, and
		/// upgrades a file whose schema is older than the program's.
		/// </summary>
		public static void PrepareDataFile(string fileName)
		{
			if (!File.Exists(fileName))
			{
				Directory.CreateDirectory(new FileInfo(fileName).DirectoryName);
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HomeInvData.hdb"), fileName);
			}
			using (HMDatabase database = new HMDatabase(fileName))
			{
				if (database.SchemaVersion < App.SupportedSchemaVersion)
				{
					DatabaseUpdate.Update(fileName, database.SchemaVersion);
				}
			}
		}
	}
}
