using System;
using System.IO;
using Mono.Data.Sqlite;
using TelreRo.HomeManager.AL;
using Xunit;

// The program keeps its data file and residence in static settings, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelreRo.HomeManager.Tests
{
	/// <summary>
	/// Data files for the tests: a copy of the blank data file in a new folder, seeded with SQL.
	/// </summary>
	internal static class TestData
	{
		/// <summary>
		/// Two residences with appraisals, two locations and categories, and four assets: Chair and
		/// Table in the Kitchen (Furniture), Hammer in the Garage (Tools), Lamp with no location.
		/// </summary>
		public const string Seed =
			"INSERT INTO tblResidence (homeDescription) VALUES ('Cabin');" +
			"INSERT INTO tblAppraisal (Home_ID, AppraisalDate, AppraisalAmount) VALUES (1, '2020-01-01', 150000), (1, '2022-01-01', 180000), (2, '2021-06-01', 90000);" +
			"INSERT INTO tblLocation (Description) VALUES ('Kitchen'), ('Garage');" +
			"INSERT INTO tblCategory (Description) VALUES ('Furniture'), ('Tools');" +
			"INSERT INTO tblAssets (Description, Location_ID, Category_ID) VALUES ('Chair', 1, 1), ('Table', 1, 1), ('Hammer', 2, 2), ('Lamp', NULL, 1);";

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "hmtest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A new data file run through sql, which AppConfiguration then names; residence 1 is chosen.
		/// </summary>
		public static string NewDataFile(string sql)
		{
			string file = Path.Combine(NewFolder(), "HomeInvData.hdb");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HomeInvData.hdb"), file);
			if (sql.Length > 0) Execute(file, sql);
			App.ResidenceId = 1;
			AppConfiguration.FileName = file;
			return file;
		}

		public static object Execute(string file, string sql)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
			{
				connection.Open();
				using (SqliteCommand command = new SqliteCommand(sql, connection))
				{
					return command.ExecuteScalar();
				}
			}
		}
	}
}
