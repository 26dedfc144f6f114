namespace Optima.Utils.DynamicLanguage.DynamicVariables
{
    /// <summary>
    /// Date covers date values only, and Boolean here is 5, while in DynamicParameterValueType it
    /// is 7.
    /// </summary>
    public enum DynamicVariableValueType
    {
        None,
        Text,
        IntegerNumber,
        DecimalNumber,
        Date,
        Boolean,
        Complex
    }
}
