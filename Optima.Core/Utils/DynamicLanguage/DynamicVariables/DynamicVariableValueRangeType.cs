/*
 * Gives the base numbers that split DynamicVariableValueRange into its three groups.
 */
namespace Optima.Utils.DynamicLanguage.DynamicVariables
{
    public enum DynamicVariableValueRangeType
    {
        Global = 0,
        Local = 100,
        Runtime = 1000
    }
}
