/*
 * Definition kinds; PrintoutBase tells its helper whether a printout's definition is Standard.
 */
namespace Optima.Printing.Enums
{
    public enum PrintoutDefinitionType
    {
        Standard = 0,
        User = 1
    }
}
