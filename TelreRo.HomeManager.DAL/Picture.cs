using System;
using System.Data.SqlClient;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.OleDb;


namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// Holds a valid picture for an asset. This class will create a picture of a message
	/// indicating that their is no valid picture to be shown. This is the only class that this
	/// architechure will allow to access the local picture repository.
	/// </summary>
	public class Picture : IDisposable
	{
		private string filename;
		private static System.Drawing.Bitmap invalidimagebitmap;
		private bool disposed = false;
		
		/// <summary>
		/// Engulfs the filename. Throws an exception if unfit to hold picture data.
		/// </summary>
		/// <param name="fileName"></param>
		public Picture(string fileName)
		{
			FileInfo f = new FileInfo(fileName);

			// The comparison ignores case, so ".Jpg" passes, while ".PNG" and ".TIF" are rejected.
			if (f.Extension.ToUpper() != ".BMP" &&
				f.Extension.ToUpper() != ".JPG" &&
				f.Extension.ToUpper() != ".GIF" &&
				f.Extension.ToUpper() != ".JPEG" &&
				f.Extension.ToUpper() != ".TIFF")
				throw new ApplicationException("Invalid file type");
			
			this.filename = fileName;
		}
		/// <summary>
		/// Gets the image's filename.
		/// </summary>
		public string FileName
		{
			get
			{
				return this.filename;
			}
		}
		/// <summary>
		/// Gets the image of the local file. If not found, returns a picture image that
		/// stating so.
		/// </summary>
		public System.Drawing.Image InventoryImage
		{
			get
			{
				// Existence is checked on every get, so each call loads a new Image from disk and
				// the caller owns it. A missing file yields the shared placeholder instead, which
				// the caller must not dispose because other instances return the same object.
				if (File.Exists(this.FileName))
					return Image.FromFile(this.FileName.Replace('\\', Path.DirectorySeparatorChar));
				else
					return InvalidBitmapImage;
			}
		}
		/// <summary>
		/// Gets the image of the bitmap. If not instantiated, creates a new instance of the
		/// bitmap.
		/// </summary>
		public static System.Drawing.Image InvalidBitmapImage
		{
			get
			{
				// The placeholder is created only once and is shared by every Picture instance.
				if (invalidimagebitmap == null)
				{
					// doesn't exist, let's create it
					System.Drawing.Bitmap b = new Bitmap(150,150);
					Graphics g = System.Drawing.Graphics.FromImage(b);
					g.Clear(Color.WhiteSmoke);
					
					Color c = Color.Blue;

					int fsize = 4;
					Pen p = new Pen(System.Drawing.Color.Black,fsize);

					int fontsize = 10;
					Font ftype = new Font("Arial",fontsize);
					SolidBrush fcolor = new SolidBrush(c);
					SolidBrush fblack = new SolidBrush(Color.Black);

					// The text starts at x = 4 and y = 75 - 10 = 65, near the vertical middle of
					// the 150-pixel bitmap.
					g.DrawString("Picture Not Available",ftype,fblack,fsize,75-fontsize);
					
					invalidimagebitmap = b;
					g.Dispose();
					p.Dispose();
					ftype.Dispose();
					fcolor.Dispose();
					fblack.Dispose();
				}
				return invalidimagebitmap;
			}
		}

		/// <summary>
		/// Destructor flags not to Dispose managed resources.
		/// </summary>
		~Picture() 
		{
			// A false argument leaves the shared static placeholder untouched during finalization.
			Dispose(false);
		}

		/// <summary>
		/// Uses the same function  as the destructor but removes destructor requirement.
		/// </summary>
		public void Dispose() 
		{
			Dispose(true);
			// Take yourself off of the finalization queue
			// to prevent finalization code for this object
			// from executing a second time.
			
			GC.SuppressFinalize(this);
		}

		// Dispose(bool disposeManagedResources) executes in two distinct scenarios.
		// If disposeManagedResources is true, then the method has been called directly
		// or indirectly by a user's code via the Dispose method.
		// Both managed and unmanaged resources can be disposed.
		
		// If disposeManagedResources is false, then the method has been called by the
		// runtime from inside the destructor and only unmanaged resources can be disposed.

		/// <summary>
		/// Disposes all managed and unmanaged resoures.
		/// </summary>
		/// <param name="disposeManagedResources"></param>
		protected virtual void Dispose(bool disposeManagedResources) 
		{
			
			// Don't want to double dispose.
			if(!this.disposed)
			{
				// A Picture holds no image of its own: the placeholder that InvalidBitmapImage
				// gives is shared by every instance and stays for the others.
			}
			// Because the flag is set here, later calls to Dispose do nothing.
			disposed = true;         
		}		
	}
}
