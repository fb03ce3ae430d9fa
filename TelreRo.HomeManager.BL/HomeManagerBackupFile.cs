using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace TelreRo.HomeManager.BL
{
	public class HomeManagerBackupFile
	{
		private System.IO.FileInfo backupfile ;


		/// <exception cref="ArgumentNullException">
		///		<paramref name="backupFile" /> is null.
		/// </exception>
		/// <exception cref="FileNotFoundException">
		///		<paramref name="backupFile" /> is not found.
		/// </exception>	
		/// <exception cref="ApplicationException">
		///		<paramref name="backupFile" /> has an extention of something other than .hbk
		/// </exception>	
		public HomeManagerBackupFile( FileInfo backupFile )
		{
			if (backupFile == null)
			{
				throw (new ArgumentNullException("backupFile"));
			}

			if (!backupFile.Exists)
			{
				throw new FileNotFoundException() ;
			}

			if (backupFile.Extension != ".hbk")
			{
				throw new ApplicationException("The selected file does not appear to be a valid Home Manager Backup file") ;
			}

			this.backupfile = backupFile ;
		}

		
		public FileInfo BackupFile
		{
			get { return this.backupfile ; }
		}

		public FileInfo DBFile 
		{
			get 
			{
				ZipEntry entry ;
				string dbfilename = String.Empty ;
				using (ZipInputStream inputstream = new ZipInputStream(File.OpenRead(this.BackupFile.FullName)))
				{
					// Keep getting the next file entry...
					while (( entry = inputstream.GetNextEntry() ) != null)
					{
						if (entry.Name.ToUpper().EndsWith("HDB"))
						{
							dbfilename = entry.Name ;
						}
					}
				}
				// No data file in the archive gives null, so that TaskRestore reports it.
				return dbfilename.Length > 0 ? new FileInfo(dbfilename) : null ;
			}
		}

		public DirectoryInfo PictureDirectory
		{
			get 
			{
				ZipEntry entry ;

				string picturedirectoryname = String.Empty ;
				using (ZipInputStream inputstream = new ZipInputStream(File.OpenRead(this.BackupFile.FullName)))
				{
					while (( entry = inputstream.GetNextEntry()) != null)
					{
						if (!entry.Name.ToUpper().EndsWith("HDB"))
						{
							picturedirectoryname = entry.Name ;
						}
					}
				}

				if (picturedirectoryname != String.Empty)
				{
					return new FileInfo(picturedirectoryname).Directory ;
				}
				else
				{
					return new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Home Manager\Pictures") ;
				}
			}
		}
	}
}
