/*
 * Holds the description of one lookup table: the table, key, foreign key and value column names,
 * and the parameter names used by its saved queries. It also holds one entry's Value and Text.
 * Equality compares only Value and ValueFieldName.
 */
using System;

namespace TelreRo.HomeManager.DAL
{
	public class LookupField
	{
		string tablename;
		string valuefieldname;
		string keyfieldname;
		string foreignkeyfieldname;

		//Localization Members
		int val;
		String text;
        string keyparametername;
        string valueparametername;

		public LookupField()
		{
		}

		#region Localization properties
            
		/// <summary>
		/// A plain stored integer with no range check; it defaults to 0 until set.
		/// </summary>
		public int Value
		{
			get
			{
				return val;
			}
			set
			{
				val = value;
			}
		}

		public String Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}
        #endregion
        #region Database properties
        public string TableName
		{
			get
			{
				return tablename;
			}
			set
			{
				tablename = value;
			}
		}

        public string ValueFieldName
		{
			get
			{
				return valuefieldname;
			}
			set
			{
				valuefieldname = value;
			}
		}

        public string KeyFieldName
		{
			get
			{
				return keyfieldname;
			}
			set
			{
				keyfieldname = value;
			}
		}

        public string ForeignKeyFieldName
		{
			get
			{
				return foreignkeyfieldname;
			}
			set
			{
				foreignkeyfieldname = value;
			}
		}
		#endregion
        #region SQL Function properties
        public string KeyParameterName
        {
            get
            {
                return keyparametername;
            }
            set
            {
                keyparametername = value;
            }
        }

        public string ValueParameterName
        {
            get
            {
                return valueparametername;
            }
            set
            {
                valueparametername = value;
            }
        }
        #endregion
        #region Class Overrides
        public override bool Equals(object obj)
		{
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
   
            LookupField p = (LookupField)obj;
   
            // TableName, key names and Text are ignored, so entries of two tables that share a
            // value column name and a Value count as equal. Because GetType must match, a subclass
            // instance never equals a base LookupField.
            return ( (p.Value == this.Value)  && (p.ValueFieldName == this.ValueFieldName));
        }
   
        public override int GetHashCode()
        {
             // Equal entries share their Value, whatever their Text.
             return this.Value.GetHashCode();
        }
        #endregion
	}

}
