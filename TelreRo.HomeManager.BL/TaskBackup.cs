/*
 * Packs the files listed in Source, with DataFileName appended, into one zip archive at
 * Destination[0], at compression level 6 with a CRC on each entry. Paths that do not exist are
 * skipped without error. Started fires before any work, and Completed fires in the finally block,
 * so listeners see it even when the archive cannot be written.
 */
using System;
using System.IO;
using System.Collections;
using System.Data.OleDb;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System.Web.Mail;

namespace TelreRo.HomeManager.BL
{
	public class TaskBackup
	{
		private ArrayList source;
		private ArrayList destination;
		private string datafilename ;
		
		public TaskBackup()
		{
			this.source = new ArrayList() ;
			this.destination = new ArrayList() ;
		}

		public event EventHandler Started ;
		public event EventHandler Completed ;
		
		public virtual void Execute()
		{
			try
			{
				if (null != Started)
				{
					Started (this, null) ;
				}

				this.Source.Add (this.DataFileName) ;
			
				Crc32 crc32 = new Crc32();

				// Destination must already hold at least one entry; only the first is used, and
				// File.Create overwrites an existing file there.
				using (ZipOutputStream s = new ZipOutputStream(File.Create(this.Destination[0].ToString())))
				{
					s.SetLevel(6); // 0 - store only to 9 - means best compression
					// Entries keep the full paths that restore reads back, as older SharpZipLib kept them.
					s.NameTransform = null;

					foreach (string file in source)
					{
						if (File.Exists(file))
						{
							byte[]  buffer ;
							ZipEntry entry ;
							using (FileStream fs = File.OpenRead(file))
							{
								// Each file is read into a buffer of its full length so that its
								// size and CRC can be set on the entry before PutNextEntry writes
								// the entry header.
								buffer = new byte[fs.Length]  ;
								fs.Read(buffer, 0 ,buffer.Length) ;

								entry	= new ZipEntry(file) ;
								entry.DateTime	= DateTime.Now ;
								entry.Size		= fs.Length ;
							}

							crc32.Reset();
							crc32.Update (buffer) ;
							entry.Crc		= crc32.Value ;
							s.PutNextEntry(entry) ;
							s.Write (buffer, 0, buffer.Length) ;
						}
					}

					s.Finish();
				}

				Console.WriteLine ("Created file at: " + Destination[0] );
			}
			catch
			{
				throw;
			}
			finally
			{
				if(null != Completed)
				{
					Completed (this, null) ;
				}
			}
		}

		public ArrayList Source
		{ get { return this.source ; }	}

		public ArrayList Destination
		{ get { return this.destination ; }	}

		public string DataFileName
		{
			get { return this.datafilename ; }
			set { this.datafilename = value ; }
		}
	}
}
