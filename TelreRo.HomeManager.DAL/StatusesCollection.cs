/*
 * Builds a lookup collection over tblStatus. It describes the key, foreign key and value columns
 * and the parameter names, and it names the saved insert, edit and delete queries for statuses.
 */
using System.Data.OleDb;
using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// This is a LookupFieldCollection for statuses
	/// </summary>
    public class StatusesCollection : LookupFieldManagerCollection
    {

        public StatusesCollection()
        {
            LookupField lookupfield = new LookupField();
            lookupfield.KeyFieldName = "statusID";
            lookupfield.ForeignKeyFieldName = "status_ID";
            lookupfield.ValueFieldName = "statusDescription";
            lookupfield.TableName = "tblStatus";
            lookupfield.KeyParameterName = "parStatusID";
            lookupfield.ValueParameterName = "parStatusDescription";
            // Column names here differ from the locations table (statusDescription, not
            // Description), so the shared base code must read them from this description.
            this.LookupField = lookupfield;
            InsertCommand="qryInsertStatus";
            EditCommand="qryEditStatus";
            DeleteCommand="qryDeleteStatus";
			// Loads the status entries once the description and query names above are set.
			this.Refresh();
        }
    }
}
