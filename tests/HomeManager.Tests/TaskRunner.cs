using System;
using System.Diagnostics;
using System.IO;
using TelreRo.HomeManager.AL;
using TelreRo.HomeManager.BL;
using TelreRo.HomeManager.DAL;

namespace TelreRo.HomeManager.Tests
{
	/// <summary>
	/// Runs a task in a process of its own, whose start folder, like the program's, holds
	/// JetComp.exe and the report views: the test host starts from the SDK's folder.
	/// </summary>
	public static class TaskRunner
	{
		public static int Main(string[] args)
		{
			AppConfiguration.FileName = args[1];
			if (args[0] == "compact")
			{
				new TaskCompactAndRepair(args[1]).Execute();
				return 0;
			}
			ReportManager report = new ReportManager();
			report.FilterField = (FormFilterMode)Enum.Parse(typeof(FormFilterMode), args[2]);
			report.FilterValue = args[3];
			report.OpenReport((GroupBy)Enum.Parse(typeof(GroupBy), args[4]), args.Length > 5);
			return 0;
		}

		/// <summary>
		/// Runs this program under Mono with the arguments, its temporary folder the data file's
		/// (args[1]) and the browser stand-in on its path; gives its exit code and output.
		/// </summary>
		internal static string Run(params string[] args)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HomeManager.Tests.exe") + "\" \"" + string.Join("\" \"", args) + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			info.RedirectStandardOutput = true;
			info.EnvironmentVariables["TMPDIR"] = Path.GetDirectoryName(args[1]);
			info.EnvironmentVariables["PATH"] = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/iexplore")) +
				Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
			using (Process process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode + output;
			}
		}
	}
}
