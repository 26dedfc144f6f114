/*
 * Names the kind of value a dynamic variable holds. The members after Indeterminate are aliases
 * that share earlier numbers, so DateTime equals Date.
 */
namespace Optima.Utils.DynamicLanguage.DynamicVariables
{
    public enum DynamicVariableValueType
    {
        None,
        Text,
        IntegerNumber,
        DecimalNumber,
        Date,
        Boolean,
        Complex,
        Indeterminate,
        // Names used by 011 and 012 for the same values.
        Unknown = None,
        String = Text,
        Integer = IntegerNumber,
        Decimal = DecimalNumber,
        DateTime = Date
    }
}
