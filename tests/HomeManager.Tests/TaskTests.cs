/*
 * Covers backup, restore, emailed backup and compact-and-repair. dataFileWithPictures seeds a data
 * file, stores two copies of one picture for asset 1, and lists both copies as backup sources. The
 * e-mail test answers SMTP on loopback port 25 from a thread of its own. Compact runs in a
 * separate process through TaskRunner.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TelreRo.HomeManager.AL;
using TelreRo.HomeManager.BL;
using TelreRo.HomeManager.DAL;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
	public class TaskTests
	{
		/// <summary>
		/// A data file whose asset 1 has two pictures, and a backup task holding both, as the File
		/// menu fills it.
		/// </summary>
		private static string[] dataFileWithPictures(TaskBackup backup)
		{
			string file = TestData.NewDataFile(TestData.Seed);
			string jpg = Path.Combine(TestData.NewFolder(), "chair.jpg");
			using (Bitmap bitmap = new Bitmap(4, 3)) bitmap.Save(jpg, ImageFormat.Jpeg);
			InventoryPictures pictures = new InventoryPictures(1);
			pictures.AddPicture(new Picture(jpg));
			pictures.AddPicture(new Picture(jpg));
			backup.DataFileName = file;
			for (int i = 0; i < pictures.Count; i++) backup.Source.Add(((Picture)pictures[i]).FileName);
			// Returns the data file path followed by the paths of the two stored picture copies.
			return new string[] {file, (string)backup.Source[0], (string)backup.Source[1]};
		}

		[Fact]
		public void BackupThenRestoreGivesBackTheDataAndThePictures()
		{
			TaskBackup backup = new TaskBackup();
			string[] files = dataFileWithPictures(backup);
			string hbk = Path.Combine(TestData.NewFolder(), "backup.hbk");
			backup.Destination.Add(hbk);
			backup.Execute();

			// Damages everything the backup holds: the assets are deleted, the picture paths are
			// repointed, and both picture files are removed.
			TestData.Execute(files[0], "DELETE FROM tblAssets; UPDATE tblAssetPictures SET PicturePath = 'moved.jpg'");
			File.Delete(files[1]);
			File.Delete(files[2]);
			TaskRestore restore = new TaskRestore(new HomeManagerBackupFile(new FileInfo(hbk)));
			restore.Execute();

			// The data file is restored to its original path. All four assets come back, and both
			// pictures decode again at width 4.
			Assert.Equal(new FileInfo(files[0]).FullName, restore.RestoreNewDBFile.FullName);
			Assert.Equal(4, new InventoryCollection().Count);
			InventoryPictures pictures = new InventoryPictures(1);
			Assert.Equal(2, pictures.Count);
			for (int i = 0; i < pictures.Count; i++)
			{
				using (Image image = ((Picture)pictures[i]).InventoryImage) Assert.Equal(4, image.Width);
			}
		}

		[Fact]
		public void RestoreRefusesAFileThatIsNotABackupOrHoldsNoDataFile()
		{
			string folder = TestData.NewFolder();
			string zip = Path.Combine(folder, "pictures.zip");
			TaskBackup backup = new TaskBackup();
			backup.Destination.Add(zip);
			// The data file named here does not exist, so the backup holds no .hdb. Named .zip, it
			// is refused by HomeManagerBackupFile; renamed to .hbk, it gets past the constructor,
			// and Execute then fails to find the data file.
			backup.DataFileName = Path.Combine(folder, "missing.hdb");
			backup.Execute();
			Assert.Equal("The selected file does not appear to be a valid Home Manager Backup file",
				Assert.Throws<ApplicationException>(() => new HomeManagerBackupFile(new FileInfo(zip))).Message);
			File.Move(zip, Path.Combine(folder, "pictures.hbk"));
			Assert.Equal("Unable to find .hdb file in archive.", Assert.Throws<ApplicationException>(
				() => new TaskRestore(new HomeManagerBackupFile(new FileInfo(Path.Combine(folder, "pictures.hbk")))).Execute()).Message);
		}

		[Fact]
		public void EmailBackupReachesTheSmtpServerWithTheBackupAttached()
		{
			// Binds the standard SMTP port on loopback only, so the mail is sent to this minimal
			// server.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 25);
			listener.Start();
			StringBuilder received = new StringBuilder();
			Thread server = new Thread(delegate()
			{
				using (TcpClient client = listener.AcceptTcpClient())
				using (StreamReader reader = new StreamReader(client.GetStream()))
				using (StreamWriter writer = new StreamWriter(client.GetStream()))
				{
					writer.AutoFlush = true;
					writer.WriteLine("220 localhost");
					// Before DATA, each command gets 250. DATA gets 354. Body lines get no reply
					// until the lone "." ends the message, which is answered 250. QUIT ends the
					// loop and gets 221.
					for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
					{
						received.AppendLine(line);
						if (line.StartsWith("DATA")) writer.WriteLine("354 go ahead");
						else if (line == "." || !received.ToString().Contains("DATA")) writer.WriteLine("250 OK");
					}
					writer.WriteLine("221 bye");
				}
			});
			server.Start();
			try
			{
				TaskBackupToEmail backup = new TaskBackupToEmail();
				dataFileWithPictures(backup);
				backup.EmailDestination.Add("owner@example.com");
				backup.Execute();
				// Waits up to ten seconds for the session. Stopping the listener in finally frees
				// port 25 even when the send fails.
				server.Join(10000);
			}
			finally
			{
				listener.Stop();
			}
			Assert.Contains("RCPT TO: <owner@example.com>", received.ToString());
			Assert.Contains("HomeManagerBackup.hbk", received.ToString());
		}

		[Fact]
		public void CompactAndRepairKeepsEveryRowAndReplacesTheFile()
		{
			// Writes 2000 rows of 200 hex characters and then drops the table, leaving free pages
			// that compaction can reclaim.
			string file = TestData.NewDataFile(TestData.Seed + "CREATE TABLE tblScratch (Data TEXT);" +
				"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 2000) INSERT INTO tblScratch SELECT hex(randomblob(100)) FROM n;" +
				"DROP TABLE tblScratch;");
			long size = new FileInfo(file).Length;
			// An exit code of 0 with no output means success. The smaller file, the four assets
			// still present and the single file in the folder show that the compacted copy
			// replaced the original with no leftover file.
			Assert.Equal("0", TaskRunner.Run("compact", file));
			Assert.True(new FileInfo(file).Length < size);
			Assert.Equal(4, new InventoryCollection().Count);
			Assert.Single(Directory.GetFiles(Path.GetDirectoryName(file)));

			// With the data file gone, the failure message is printed instead.
			File.Delete(file);
			Assert.Contains("Unsuccessful attempt to compact and repair database", TaskRunner.Run("compact", file));
		}
	}
}
