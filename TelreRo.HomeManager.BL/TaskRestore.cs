/*
 * Restores a backup archive in three passes, each opening the archive afresh. The first pass
 * extracts the first entry whose name ends in HDB to RestoreNewDBFile. The second extracts every
 * other entry, by bare file name, into RestorePictureDirectory. The third opens the restored
 * database over OLE DB and points picture paths at the extracted files. Execute runs the passes in
 * that order because the last one needs both the database and the pictures on disk. Started fires
 * first and Completed fires in the finally block, even on failure.
 */
using System;
using System.IO;
using System.Data.OleDb;
using ICSharpCode.SharpZipLib.Zip;

namespace TelreRo.HomeManager.BL
{
	public class TaskRestore
	{
		private HomeManagerBackupFile source;

		private FileInfo restorenewdbfile  ;
		private DirectoryInfo restorepicturedirectory ;
		
		/// <summary>
		/// Neither target is checked here; both are dereferenced once Execute reaches the
		/// extraction passes.
		/// </summary>
		public TaskRestore(HomeManagerBackupFile backupFile, FileInfo restoreDBFile, DirectoryInfo pictureDirectory)
		{
			this.source = backupFile ;
			this.restorenewdbfile = restoreDBFile ;
			this.restorepicturedirectory = pictureDirectory ;
		}

		public TaskRestore(HomeManagerBackupFile backupFile)
		{
			if (backupFile == null)
			{
				throw (new ArgumentNullException("backupFile"));
			}
			
			this.source = backupFile ;
			// Defaults to the paths stored in the archive. DBFile is null only when no entry ends
			// in HDB, and in that case RestoreDBFile throws its ApplicationException before the
			// null file is ever used.
			this.restorenewdbfile = source.DBFile ;
			this.restorepicturedirectory = source.PictureDirectory ;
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

				RestoreDBFile() ;
				RestorePicturesToDirectory() ;
				UpdatePictureFilePathsToRestoredDirectory() ;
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

		private void RestoreDBFile()
		{
			// Keep reading zip file entries until we find the db.


			ZipInputStream inputstream	=	new ZipInputStream(File.OpenRead(source.BackupFile.FullName)) ;

			ZipEntry entry ;
			// Keep getting the next file entry...
			do 
			{
				// Names are upper-cased before matching, so both house.hdb and HOUSE.HDB count as
				// the database.
				entry = inputstream.GetNextEntry() ;			
			} 
			while ((entry != null) && !entry.Name.ToUpper().EndsWith("HDB")) ;
			// ... until we run out of files, or find the db file.

			if  (entry == null || !entry.Name.ToUpper().EndsWith("HDB")) // We didnt find the filename - so throw an exception
			{
				inputstream.Close() ;
				throw new ApplicationException("Unable to find .hdb file in archive.") ;
			}


			try
			{
				// Creates any missing folders on the target path first; File.Create then replaces
				// an existing database file.
				Directory.CreateDirectory(this.RestoreNewDBFile.DirectoryName) ;

				using (FileStream outputstream = File.Create(this.RestoreNewDBFile.FullName))
				{
					int bytesread = 2048;
					byte[] buffer = new byte[2048] ;
					while (true)
					{
						// Read returns 0 at the end of the current entry, so the copy stops at the
						// entry boundary rather than at the end of the archive.
						bytesread = inputstream.Read(buffer, 0 , buffer.Length) ;

						if (bytesread <= 0)
						{
							break;
						}

						outputstream.Write(buffer, 0 , bytesread) ;
					}
				}
			}
			finally
			{
				inputstream.Close() ;
			}
		}

		private void RestorePicturesToDirectory()
		{
			Directory.CreateDirectory(this.RestorePictureDirectory.FullName) ;
						
			using (ZipInputStream inputstream = new ZipInputStream(File.OpenRead(source.BackupFile.FullName)))
			{
				// Get the next entry from the inputstream (ie readl the zip)
				ZipEntry entry = inputstream.GetNextEntry() ;
				// Loop while we have entries
				while (entry != null)
				{
					if (!entry.Name.ToUpper().EndsWith("HDB")) // Extract all files that arent the hdb file.
					{
						FileInfo fileinfo = new FileInfo(entry.Name);
						// Folders in the entry name are dropped. Two pictures with the same file
						// name from different folders therefore end up as one file, with the later
						// entry overwriting the earlier one.
						using (FileStream outputstream = File.Create(this.RestorePictureDirectory.FullName + @"\" + fileinfo.Name))
						{
							int bytesread = 2048 ;
							byte[] buffer = new byte[2048] ;
							while (true)
							{
								bytesread = inputstream.Read(buffer, 0 , buffer.Length) ;

								if (bytesread <= 0)
								{
									break ;
								}

								outputstream.Write(buffer, 0 , bytesread) ;
							}
						}
					}

					entry = inputstream.GetNextEntry() ;
				}
			}
		}

		private void UpdatePictureFilePathsToRestoredDirectory()
		{
			ZipInputStream inputstream = new ZipInputStream(File.OpenRead(source.BackupFile.FullName)) ;
			ZipEntry entry ;

			
			string fullname = this.RestoreNewDBFile.FullName ;
			string myconnstring = @"Provider=Microsoft.Jet.OLEDB.4.0;" +
				"Password=;" + 
				"User ID=Admin;" +
				"Data Source=" + fullname + ";" +
				"Mode=Share Deny None";

			string sql = String.Empty ; 
			string filenameonly = String.Empty ;
			string newfilename = String.Empty ;

			OleDbConnection myconn = new OleDbConnection(myconnstring) ;
			try
			{
				myconn.Open() ;

				entry = inputstream.GetNextEntry() ;
				while (entry != null)
				{
					if (!entry.Name.ToUpper().EndsWith("HDB")) // Extract all files that arent the hdb file.
					{
						FileInfo fileinfo = new FileInfo(entry.Name);
						// For entry C:\Docs\Pics\house.jpg and picture folder D:\Restore,
						// newfilename is D:\Restore\house.jpg, and the LIKE pattern %\house.jpg
						// rewrites every PicturePath ending in \house.jpg.
						filenameonly = @"\" + fileinfo.Name ;
						newfilename = this.RestorePictureDirectory.FullName + @"\" + fileinfo.Name;


						if (new FileInfo(newfilename).Exists) // Use new picture path only if the file exists.							
						{

							sql = "UPDATE tblAssetPictures SET tblAssetPictures.PicturePath = ?" +
								" WHERE tblAssetPictures.PicturePath LIKE ?"	;


							OleDbCommand oleupdatecommand = new OleDbCommand(sql, myconn) ;
							oleupdatecommand.CommandType = System.Data.CommandType.Text ;
							// OLE DB binds ? markers by position, not by name, so these parameters
							// must be added in the order the markers appear.
							oleupdatecommand.Parameters.AddWithValue("@PicturePath", newfilename) ;
							oleupdatecommand.Parameters.AddWithValue("@FileName", "%" + filenameonly) ;
							oleupdatecommand.ExecuteNonQuery() ;
						}
					}
					entry = inputstream.GetNextEntry() ;
				}
			}
			finally
			{
				inputstream.Close() ;
				myconn.Close() ;
			}
		}

		public HomeManagerBackupFile Source
		{ 
			get { return this.source ; }
			set { this.source = value ; }
		}


		public FileInfo RestoreNewDBFile
		{
			get { return this.restorenewdbfile ; }
			set { this.restorenewdbfile = value ; }
		}

		public DirectoryInfo RestorePictureDirectory
		{
			get { return this.restorepicturedirectory ; }
			set { this.restorepicturedirectory = value ; }
		}
	}
}
