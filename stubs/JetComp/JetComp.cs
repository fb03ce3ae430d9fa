// Stand-in for Microsoft's JetComp.exe, the Jet compact and repair utility, which can't be had
// here. TaskCompactAndRepair runs it as `JetComp -src: "file" -dest: "file" -v4`; this one writes a
// compacted copy of the SQLite data file to dest with VACUUM INTO.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace JetComp
{
	public sealed class JetComp
	{
		private JetComp()
		{
		}

		public static int Main(string[] args)
		{
			string source = null;
			string destination = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "-src:") source = args[i + 1].Replace('\\', '/');
				if (args[i] == "-dest:") destination = args[i + 1].Replace('\\', '/');
			}
			try
			{
				if (source == null || destination == null) throw new ArgumentException("Usage: JetComp -src: \"source\" -dest: \"destination\" [-v4]");
				if (!File.Exists(source)) throw new FileNotFoundException("Could not find file '" + source + "'.");
				using (SqliteConnection connection = new SqliteConnection("Data Source=" + source))
				{
					connection.Open();
					SqliteCommand command = new SqliteCommand("VACUUM INTO ?", connection);
					command.Parameters.Add(new SqliteParameter { Value = destination });
					command.ExecuteNonQuery();
				}
				return 0;
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("JetComp: " + ex.Message);
				return 1;
			}
		}
	}
}
