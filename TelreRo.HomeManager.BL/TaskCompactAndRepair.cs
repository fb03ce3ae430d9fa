using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TelreRo.HomeManager.BL
{
	public class TaskCompactAndRepair
	{

		private string datafile ;

		public TaskCompactAndRepair(string dataFileName)
		{
			this.datafile = dataFileName ;		
		}
		
		public event EventHandler Started ;
		public event EventHandler Completed ;

		public void Execute()
		{
		
			try
			{
				if (null != Started)
				{
					Started (this, null) ;
				}

			
			// Setup for Jet Comp
			string	strAppDirToUse = Application.StartupPath ;
			string	strJetCompPath = Path.Combine(strAppDirToUse, "JetComp.exe") ;

			bool	UseSecurity = false ;
			bool	UseSystemDB = false ;
			string	SystemDB = ""  ;
			string	Username= "" ;
			string	Password = "" ;
			string	destdb = "";
			string	srcdb = datafile ;
			string	version = "v4" ;
				
			// Lets create a unique filename for the source
			string newfilename = DateTime.Now.Year.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
				"_" + DateTime.Now.Month.ToString(System.Globalization.CultureInfo.InvariantCulture) +
				"_" + DateTime.Now.Day.ToString(System.Globalization.CultureInfo.InvariantCulture) +
				"_" + DateTime.Now.Hour.ToString(System.Globalization.CultureInfo.InvariantCulture) +
				"_" + DateTime.Now.Minute.ToString(System.Globalization.CultureInfo.InvariantCulture) +
				"_" + DateTime.Now.Second.ToString(System.Globalization.CultureInfo.InvariantCulture) ;
			destdb = datafile + "_Repaired_" + newfilename + ".hdb";	

			
			// Setup command 

			// Destdb contains space characters in cases where users have spaces in their user profile name
			// If JetComp encounters a file path with a space character and doesnt wrap in quotes, it interprets
			// it as two arguments
			string	strCommand = "-src: \"" + srcdb + "\" -dest: \"" + destdb + "\" -" + version;
			
			// Add commands based on user input
			if (UseSecurity)
			{
				strCommand = strCommand + " -u " + Username;
				strCommand = strCommand + " -p " + Password;
				strCommand = strCommand + " -y \"" + SystemDB + "";
			}
			if (UseSystemDB)
			{
				strCommand = strCommand + " -w " + SystemDB;
			}

			// Run Jet Comp
			ProcessStartInfo psiJetCompParameters = new ProcessStartInfo();
			psiJetCompParameters.FileName =  strJetCompPath;
			psiJetCompParameters.Arguments =  strCommand;

			using (Process prcJetComp =  Process.Start(psiJetCompParameters))
			{
				prcJetComp.WaitForExit();
				if (prcJetComp.ExitCode != 0)
					throw new ApplicationException( "Unsuccessful attempt to compact and repair database" ) ;
			}

			
				
				File.Copy(destdb, datafile, true) ;
				File.Delete(destdb) ;
				
			}
			catch
			{
				throw ;
			}
			finally
			{
				if (null != Completed)
				{
					Completed (this, null) ;
				}

			}
		}
	}
}
