using System;
using System.Diagnostics;
using TelreRo.HomeManager.AL;
using TelreRo.HomeManager.BL;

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
			new TaskCompactAndRepair(args[1]).Execute();
			return 0;
		}

		/// <summary>
		/// Runs this program under Mono with the arguments; gives its exit code and error output.
		/// </summary>
		internal static string Run(params string[] args)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HomeManager.Tests.exe") + "\" \"" + string.Join("\" \"", args) + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			using (Process process = Process.Start(info))
			{
				string error = process.StandardError.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode + error;
			}
		}
	}
}
