/*
 * Names the kind of value a dynamic parameter holds. The members after Complex are aliases that
 * share the numbers of earlier members.
 */
namespace Optima.Utils.DynamicLanguage.DynamicParameters
{

    public enum DynamicParameterValueType 
    {
        None
        ,Text
        ,IntegerNumber
        ,DecimalNumber
        ,Date
        ,Time
        ,DateTime
        ,Boolean
        ,Complex
        // Names used by 003 and 011 for the same values.
        ,ValidValue = Complex
        ,Number = DecimalNumber
        ,TypeDate = Date
        ,TypeTime = Time
        ,TypeDateTime = DateTime
    }
}
