/*
 * Enumerates two grouping choices, Category and Location, nothing else.
 */
namespace TelreRo.HomeManager.BL
{
    public enum GroupBy
    {
        Category,
        Location
    }
}
