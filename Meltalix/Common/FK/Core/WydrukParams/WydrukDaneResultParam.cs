/*
 * Plain holder that pairs a ParamType code with a string Value and has no behaviour.
 */
namespace Common.FK.Core.WydrukParams;

public class WydrukDaneResultParam
{
    public int ParamType { get; set; }
    public string Value { get; set; }
}
