/*
 * Loads the picture paths stored for one asset (or for every asset when the id is 0) from an
 * Access database through OleDb into an in-memory table, and walks that table with a cursor.
 * Adding a picture copies the file into a per-user pictures folder, inserts a row through a saved
 * query and then reloads; removing one deletes the row and reloads. Each reload resets the cursor
 * to 0 and raises PicturesChanged. Reading the current picture raises OnFirstPicture or
 * OnLastPicture when the cursor sits at an end.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using TelreRo.HomeManager.AL;
using System.Data.SqlTypes;
using TelreRo.Common;

namespace TelreRo.HomeManager.DAL
{
    public class InventoryPictures
    {
        /// <summary>
        /// Keys are row positions 0 to Count-1 in reader order, not database ids, so the cursor
        /// indexes it directly.
        /// </summary>
        private Hashtable inventorypictures;
        OleDbDataReader dr;
        private string mySelectQuery;
        private string insertcommand;
        private string deletecommand;
        private string myConnString;
        private string strDataPath;
        private int assetid;
        /// <summary>
        /// The navigation properties keep this between 0 and Count-1, except LastPicture on an
        /// empty set, which leaves it at -1.
        /// </summary>
        private int currentposition;

        public event EventHandler OnLastPicture;
        public event EventHandler OnFirstPicture;
        public event EventHandler PicturesChanged;

        /// <summary>
        /// Does not query the database; assetid stays 0, so a later Refresh loads the pictures of
        /// every asset.
        /// </summary>
        public InventoryPictures()
        {
            insertcommand = "qryinsertpicture";
            deletecommand = "qrydeletepicture";
            inventorypictures = new Hashtable();
        }

        public InventoryPictures(int assetID)
        {
            insertcommand = "qryinsertpicture";
            deletecommand = "qrydeletepicture";
            inventorypictures = new Hashtable();
            // Goes through the property setter, so construction already runs Refresh against the
            // database.
            AssetId = assetID;
        }


        public void Refresh()
        {
            // The database path is read again on each call, so a changed configured file name
            // takes effect at the next query.
            strDataPath = AppConfiguration.FileName;
            myConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;" + "Data Source=" + strDataPath + ";Mode=Share Deny None";
            inventorypictures.Clear();
            // An id of 0 means no filter: every row of tblAssetPictures is loaded.
            if (assetid != 0)
            {
                mySelectQuery = "SELECT * FROM tblAssetPictures WHERE Asset_ID = " + assetid;
            }
            else
            {
                mySelectQuery = "SELECT * FROM tblAssetPictures";
            }
            OleDbConnection myConnection = new OleDbConnection(myConnString);
            OleDbCommand myCommand = new OleDbCommand(mySelectQuery, myConnection);  
            try
            {
                myConnection.Open();
                // Execute the command and get the DataReader to loop through the data.
                dr = myCommand.ExecuteReader();
                int i = 0;                
                while (dr.Read())
                {
                    // Only PicturePath is read, and keys count up from 0, so the nth row read ends
                    // up at key n-1.
                    inventorypictures.Add(i,new Picture(dr["PicturePath"].ToString()));
                    i++;
                }

            }
            finally
            {
                if (dr != null) dr.Close();
                myConnection.Close();
                myConnection.Dispose();
                // The cursor reset and the PicturesChanged event sit in finally, so listeners are
                // notified even when the query throws.
                currentposition = 0;
                if (PicturesChanged!=null) PicturesChanged(this,null);
            }
        }

        public void AddPicture(Picture inventoryPicture)
        {
            // The row stored in the database points at this copy under the current user's
            // application data folder, not at the file the caller chose.
            string pictureFolder = Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData) + @"\Home Manager\Pictures\";

            if (!Directory.Exists (pictureFolder))
            {
                Directory.CreateDirectory (pictureFolder);
            }

            FileInfo fileInfo = new FileInfo (inventoryPicture.FileName);
            // The copy keeps the source file's name, after passing it through
            // FileManager.UniqueFileName.
            string newFileName = FileManager.UniqueFileName (pictureFolder + fileInfo.Name);

            File.Copy (  inventoryPicture.FileName, newFileName);

            // The Picture built here is disposed inside insertPictureInDatabase; the caller's
            // inventoryPicture is neither stored nor disposed.
            insertPictureInDatabase (new Picture (newFileName));
            
            this.Refresh();
        }

        private void insertPictureInDatabase(Picture picture)
        {
            strDataPath = AppConfiguration.FileName;
            myConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;" + "Data Source=" + strDataPath + ";Mode=Share Deny None";
			
            OleDbConnection myConnection = new OleDbConnection (myConnString);
            OleDbCommand myCommand = new OleDbCommand (insertcommand, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            // OleDb binds parameters by position, so these two must stay in the order the saved
            // query declares them; the id comes from AssetId and the path is limited to 255
            // characters.
            myCommand.Parameters.Add (new OleDbParameter ("parAsset_ID", OleDbType.Integer, 4, ParameterDirection.Input, true, ((System.Byte)(0)), ((System.Byte)(0)), "Asset_ID", DataRowVersion.Proposed, this.AssetId));
            myCommand.Parameters.Add (new OleDbParameter ("parPicturePath", OleDbType.VarChar, 255, ParameterDirection.Input, true, ((System.Byte)(0)), ((System.Byte)(0)), "PicturePath", DataRowVersion.Proposed, picture.FileName));			

			try
			{
				myConnection.Open ();
				myCommand.ExecuteNonQuery ();
			}
			finally
			{
				myConnection.Close ();
                myConnection.Dispose();
				// Disposes the passed picture whether or not the insert succeeded.
				if (picture != null) picture.Dispose();
			}
        }

        public void RemovePicture(Picture inventoryPicture)
        {
            // Both the current AssetId and the picture's FileName are passed to the delete query.
            removePictureFromDatabase(inventoryPicture);
			if (inventoryPicture != null) inventoryPicture.Dispose();
            this.Refresh();
        }

		private void removePictureFromDatabase (Picture picture)
		{
			strDataPath = AppConfiguration.FileName;
			myConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=;User ID=Admin;" + "Data Source=" + strDataPath + ";Mode=Share Deny None";
			
			OleDbConnection myConnection = new OleDbConnection (myConnString);
			OleDbCommand myCommand = new OleDbCommand (deletecommand, myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			
			myCommand.Parameters.Add (new OleDbParameter ("parAsset_ID", OleDbType.Integer, 4, ParameterDirection.Input, true, ((System.Byte)(0)), ((System.Byte)(0)), "Asset_ID", DataRowVersion.Proposed, this.AssetId));
			myCommand.Parameters.Add (new OleDbParameter ("parPicturePath", OleDbType.VarChar, 255, ParameterDirection.Input, true, ((System.Byte)(0)), ((System.Byte)(0)), "PicturePath", DataRowVersion.Proposed, picture.FileName));			
			
			try
			{
				myConnection.Open ();
				myCommand.ExecuteNonQuery ();
			}
			finally
			{
				myConnection.Close ();
                myConnection.Dispose();
                if (picture != null) picture.Dispose();
            }
		}

        public int Count
        {
            get
            {
                return (inventorypictures.Count);
            }
        }

        public int AssetId
        {
            get
            {
                return assetid;
            }
            set
            {
                // Setting the id, even to its current value, reloads the pictures and resets the
                // cursor.
                assetid = value;
                this.Refresh();
            }
        }

        public object this[int inventoryRecordID]
        {
            get
            {
                // Reading by index moves the navigation cursor back to the first picture.
                currentposition=0;
                if (inventorypictures.Count > 0)
                {
                    // A key outside 0 to Count-1 gives null from the Hashtable rather than an
                    // exception.
                    return inventorypictures[inventoryRecordID];
                }
                else
                {
                    return null;
                }
            }
        }

        public Picture CurrentPicture
        {
            get
            {
                // Both events can fire on one read: with a single picture, position 0 is both
                // first and last. With no pictures, only OnFirstPicture fires and null is
                // returned.
                if (currentposition == (inventorypictures.Count - 1) && OnLastPicture != null) OnLastPicture(this,null);
                if (currentposition == 0 && OnFirstPicture != null) OnFirstPicture(this,null);

                return (Picture)inventorypictures[currentposition];
            }
        }

        public Picture NextPicture
        {
            get
            {
                // Stops at the end instead of wrapping: with 3 pictures at position 2 the cursor
                // stays at 2 and OnLastPicture is raised again.
                if (currentposition < (inventorypictures.Count - 1))
                {
                    currentposition++;
                }
                return this.CurrentPicture;
            }
        }

        public Picture PreviousPicture
        {
            get
            {
                if (currentposition > 0)
                {
                    currentposition--;
                }
                return this.CurrentPicture;
            }
        }

        public Picture LastPicture
        {
            get
            {
                // With zero pictures this sets the cursor to -1, which equals Count-1, so
                // OnLastPicture fires and null is returned.
                currentposition = (Count - 1);
                return this.CurrentPicture;
            }
        }
    }
}
