/*
 * Wraps a single repair-log DataRow and maps its columns to typed properties that read and write
 * the row in place. Getters convert with the invariant culture. ProblemDate, MaterialCost and
 * LaborCost turn DBNull into a default value, while RepairDate and the two ids do not. Equality
 * and hashing use RepairId only.
 */
using System;
using TelreRo.HomeManager.DAL;
using System.Data;
using System.Globalization;

namespace TelreRo.HomeManager.BL
{
	public class RepairItem
	{
		internal DataRow drrepairitem;

		public RepairItem (DataRow dr)
		{
			this.drrepairitem = dr;
		}

		/// <summary>
		/// Builds a row with the schema of the first table in a fresh DSRepairLog. The row is not
		/// added to that table, so it stays detached.
		/// </summary>
		public RepairItem ()
		{
			DSRepairLog ds = new DSRepairLog();

			DataRow dr = ds.Tables[0].NewRow();

			this.drrepairitem = dr;
		}

		public DateTime RepairDate
		{
			get
			{
				// There is no DBNull check here, unlike ProblemDate, so an empty RepairDate throws
				// from Convert.ToDateTime.
				return Convert.ToDateTime(this.drrepairitem["RepairDate"], CultureInfo.InvariantCulture);
			}
			set
			{
				this.drrepairitem["RepairDate"] = value;
			}
		}

		public DateTime ProblemDate
		{
			get
			{
                // An unset problem date reads back as DateTime.MinValue instead of throwing.
                if (this.drrepairitem["ProblemDate"] == DBNull.Value)
                {
                    return DateTime.MinValue;
                }
                return Convert.ToDateTime(this.drrepairitem["ProblemDate"], CultureInfo.InvariantCulture);
			}
			set
			{
				this.drrepairitem["ProblemDate"] = value;
			}
		}

        public string Problem
        {
            get
            {
                return this.drrepairitem["Problem"].ToString();
            }
            set
            {
                this.drrepairitem["Problem"] = value;
            }
        }

        public string Solution
        {
            get
            {
                return this.drrepairitem["Solution"].ToString();
            }
            set
            {
                this.drrepairitem["Solution"] = value;
            }
        }

        public string Materials
        {
            get
            {
                return this.drrepairitem["Materials"].ToString();
            }
            set
            {
                this.drrepairitem["Materials"] = value;
            }
        }

        public decimal MaterialCost
        {
            get
            {
                // A missing cost reads as 0, so a repair with no recorded cost adds nothing to a
                // total.
                if (this.drrepairitem["MaterialCost"] == DBNull.Value)
                {
                    return 0;
                }
                return Convert.ToDecimal(this.drrepairitem["MaterialCost"], CultureInfo.InvariantCulture);
            }
            set
            {
                this.drrepairitem["MaterialCost"] = value;
            }
        }

        public decimal LaborCost
        {
            get
            {
                if (this.drrepairitem["LaborCost"] == DBNull.Value)
                {
                    return 0;
                }
                return Convert.ToDecimal(this.drrepairitem["LaborCost"], CultureInfo.InvariantCulture);
            }
            set
            {
                this.drrepairitem["LaborCost"] = value;
            }
        }

        public int RepairId
		{
			get
			{
				return Convert.ToInt32(this.drrepairitem["RepairID"], CultureInfo.InvariantCulture);
			}
			set
			{
				this.drrepairitem["RepairID"] = value;
			}
		}

		public int AssetId
		{
			get
			{
				// This column is named Asset_ID, with an underscore, while the inventory row uses
				// AssetID.
				return Convert.ToInt32(this.drrepairitem["Asset_ID"], CultureInfo.InvariantCulture);
			}
			set
			{
				this.drrepairitem["Asset_ID"] = value;
			}
		}




		public override bool Equals(object obj)
		{
			try
			{
				if (obj is RepairItem)
				{
					RepairItem cnItem = (RepairItem) obj;
					// If either row's RepairID is DBNull, Convert.ToInt32 throws
					// InvalidCastException, and the catch below turns that into false.
					return this.RepairId.Equals(cnItem.RepairId);
				}
				else
				{
					return false;
				}
			}
			catch(InvalidCastException)
			{
				return false;
			}
		}

		public override int GetHashCode() 
		{
			// Uses the same RepairId as Equals, so equal items hash alike. It throws while
			// RepairID is still DBNull.
			return this.RepairId.GetHashCode() ;
		}
	}

}
