/*
 * Wraps one residence DataRow and exposes its columns as properties that read and write the row in
 * place. Apart from HomeId, every property is a string, including year built, square footage and
 * room counts, so nothing here parses or range-checks them. Equality and hashing depend on HomeId
 * alone.
 */
using System;
using TelreRo.HomeManager.DAL;
using System.Data;
using System.Globalization;

namespace TelreRo.HomeManager.BL
{
	public class Residence
	{
		/// <summary>
		/// This field is private, unlike the internal row fields of the other wrappers, so no other
		/// class in the assembly can reach this row.
		/// </summary>
		private DataRow drresidence;

		public Residence (DataRow dr)
		{
			this.drresidence = dr;
		}

		/// <summary>
		/// Creates a row with the schema of the first table in a fresh DSResidence. The row is not
		/// added to the table, so it stays detached.
		/// </summary>
		public Residence ()
		{
			DSResidence ds = new DSResidence();

			DataRow dr = ds.Tables[0].NewRow();

			this.drresidence = dr;
		}

		public int HomeId
		{
			get
			{
				// A DBNull HomeID makes Convert.ToInt32 throw InvalidCastException.
				return Convert.ToInt32(this.drresidence["HomeID"], CultureInfo.InvariantCulture);
			}
			set
			{
				this.drresidence["HomeID"] = value;
			}
		}

		public string HomeDescription
		{
			get
			{
				// A DBNull column reads as an empty string, because DBNull.ToString returns
				// String.Empty. The same holds for every string property below.
				return this.drresidence["homeDescription"].ToString();
			}
			set
			{
				this.drresidence["homeDescription"] = value;
			}
		}

		public string StreetAddress
		{
			get
			{
				return this.drresidence["streetAddress"].ToString();
			}
			set
			{
				this.drresidence["streetAddress"] = value;
			}
		}

		public string City
		{
			get
			{
				return this.drresidence["city"].ToString();
			}
			set
			{
				this.drresidence["city"] = value;
			}
		}

		public string State
		{
			get
			{
				return this.drresidence["state"].ToString();
			}
			set
			{
				this.drresidence["state"] = value;
			}
		}

		public string PostalCode
		{
			get
			{
				return this.drresidence["postalCode"].ToString();
			}
			set
			{
				this.drresidence["postalCode"] = value;
			}
		}

		public string YearBuilt
		{
			get
			{
				// Kept as text, so a value such as "1985" is returned unparsed and unchecked.
				return this.drresidence["yearBuilt"].ToString();
			}
			set
			{
				this.drresidence["yearBuilt"] = value;
			}
		}

		public string InteriorSqFt
		{
			get
			{
				return this.drresidence["interiorSqFt"].ToString();
			}
			set
			{
				this.drresidence["interiorSqFt"] = value;
			}
		}

		public string PropertySqFt
		{
			get
			{
				return this.drresidence["propertySqFt"].ToString();
			}
			set
			{
				this.drresidence["propertySqFt"] = value;
			}
		}

		public string Bedrooms
		{
			get
			{
				return this.drresidence["bedrooms"].ToString();
			}
			set
			{
				this.drresidence["bedrooms"] = value;
			}
		}

		public string Bathrooms
		{
			get
			{
				return this.drresidence["bathrooms"].ToString();
			}
			set
			{
				this.drresidence["bathrooms"] = value;
			}
		}

		public string Garage
		{
			get
			{
				return this.drresidence["garage"].ToString();
			}
			set
			{
				this.drresidence["garage"] = value;
			}
		}

		public string Notes
		{
			get
			{
				return this.drresidence["notes"].ToString();
			}
			set
			{
				this.drresidence["notes"] = value;
			}
		}

		public string Insurance
		{
			get
			{
				return this.drresidence["insurance"].ToString();
			}
			set
			{
				this.drresidence["insurance"] = value;
			}
		}

		public string Mortgage
		{
			get
			{
				return this.drresidence["mortgage"].ToString();
			}
			set
			{
				this.drresidence["mortgage"] = value;
			}
		}

		public string Warranty
		{
			get
			{
				return this.drresidence["warranty"].ToString();
			}
			set
			{
				this.drresidence["warranty"] = value;
			}
		}



		public override bool Equals(object obj)
		{
			try
			{
				if (obj is Residence)
				{
					Residence dto = (Residence) obj;
					// If either HomeID is DBNull, Convert.ToInt32 throws InvalidCastException, and
					// the catch below returns false for it.
					return this.HomeId.Equals(dto.HomeId);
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
			// Pairs with Equals by hashing the same HomeId, so equal residences share a hash.
			return this.HomeId.GetHashCode() ;
		}
	}
}
