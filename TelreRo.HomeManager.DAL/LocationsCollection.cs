/*
 * Builds a lookup collection over tblLocation by describing its key, foreign key and value
 * columns, plus the names of its saved insert, edit and delete queries. It then loads the entries
 * through the base class's Refresh.
 */
using System.Data.OleDb;

using TelreRo.HomeManager.AL;

namespace TelreRo.HomeManager.DAL
{
	public class LocationsCollection : LookupFieldManagerCollection
	{
		public LocationsCollection()
		{
			LookupField lookupfield = new LookupField();
            lookupfield.KeyFieldName = "LocationID";
			lookupfield.ForeignKeyFieldName = "Location_ID";
			lookupfield.ValueFieldName = "Description";
			lookupfield.TableName = "tblLocation";
            lookupfield.KeyParameterName="parLocationID";
            lookupfield.ValueParameterName = "parDescription";
			this.LookupField = lookupfield;			
			InsertCommand="qryInsertLocation";
			EditCommand="qryEditLocation";
			DeleteCommand="qryDeleteLocation";
			// Runs only after the lookup description and query names are assigned.
			this.Refresh();
		}
	}
}
