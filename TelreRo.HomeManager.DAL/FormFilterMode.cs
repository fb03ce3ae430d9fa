namespace TelreRo.HomeManager.DAL
{
	/// <summary>
	/// This enumeration is used by the forms to filter the assets that are
	/// retrieved from the database.
	/// </summary>
	public enum FormFilterMode
	{
		/// <summary>
		/// Each member picks which assets a form retrieves.
		/// </summary>
		ByCategory,
		ByLocation,
		NotAssigned,
		Search,
		All
	}
}
