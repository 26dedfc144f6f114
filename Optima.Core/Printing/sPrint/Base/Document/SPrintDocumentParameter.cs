/*
 * Holds one named document parameter as an untyped value, a ParameterType tag and two flags,
 * ReadOnly and AllowsNulls. Each static From* factory stores a value of one CLR type in
 * ParameterValue and sets the matching tag, with both flags false by default. The tag is therefore
 * how consumers know how to read the object. SPrintPrintout switches on ParameterType and reads
 * the value through ValueToString when it builds dynamic parameters. It also creates instances
 * through FromString, FromInt, FromDouble, FromBool and FromDateTime when it maps resolved values
 * back.
 */
using System;

namespace Optima.Printing.sPrint.Base.Document;
public class SPrintDocumentParameter
{
    public string ParameterName { get; set; }

    /// <summary>
    /// Holds the value exactly as passed to a factory; setting it directly does not update
    /// ParameterType, so the two can disagree if they are changed separately.
    /// </summary>
    public object ParameterValue { get; set; }

    /// <summary>
    /// Consumers branch on this tag rather than on the runtime type of ParameterValue.
    /// </summary>
    public SPrintDocumentParameterType ParameterType { get; set; }

    public bool ReadOnly { get; set; }

    public bool AllowsNulls { get; set; }

    /// <summary>
    /// The string is stored unchanged, including null, and a null value later makes ValueToString
    /// return null.
    /// </summary>
    public static SPrintDocumentParameter FromString(string parameterName, string parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.String,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    /// <summary>
    /// An int is boxed as int but tagged Int64, so reading it back needs a conversion such as
    /// Convert.ToInt64 rather than a direct unbox to long.
    /// </summary>
    public static SPrintDocumentParameter FromInt(string parameterName, int parameterValue, bool readOnly = false,
        bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.Int64,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    /// <summary>
    /// The boxed bool renders as "True" or "False" through ValueToString, which is the form
    /// Convert.ToBoolean parses back in SPrintPrintout.
    /// </summary>
    public static SPrintDocumentParameter FromBool(string parameterName, bool parameterValue, bool readOnly = false,
        bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.Boolean,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    public static SPrintDocumentParameter FromDouble(string parameterName, double parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.Double,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    /// <summary>
    /// The DateTime is stored as given; SPrintPrintout treats DateTime.MinValue as no date when it
    /// builds a default.
    /// </summary>
    public static SPrintDocumentParameter FromDateTime(string parameterName, DateTime parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.DateTime,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    /// <summary>
    /// Guid and TimeSpan tags have no branch in SPrintPrintout's switches, so parameters made here
    /// are skipped there.
    /// </summary>
    public static SPrintDocumentParameter FromGuid(string parameterName, Guid parameterValue, bool readOnly = false,
        bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.Guid,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    public static SPrintDocumentParameter FromTimeSpan(string parameterName, TimeSpan parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.TimeSpan,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    /// <summary>
    /// Array factories store the array reference itself; ValueToString on such a value yields the
    /// array's type name, not its elements.
    /// </summary>
    public static SPrintDocumentParameter FromStringArray(string parameterName, string[] parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.ArrayString,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    public static SPrintDocumentParameter FromIntArray(string parameterName, int[] parameterValue,
        bool readOnly = false,
        bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.ArrayInt64,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    public static SPrintDocumentParameter FromBooleanArray(string parameterName, bool[] parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.ArrayBoolean,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    public static SPrintDocumentParameter FromDoubleArray(string parameterName, double[] parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.ArrayDouble,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    public static SPrintDocumentParameter FromDateTimeArray(string parameterName, DateTime[] parameterValue,
        bool readOnly = false, bool allowNulls = false)
    {
        return new SPrintDocumentParameter
        {
            ParameterName = parameterName,
            ParameterValue = parameterValue,
            ParameterType = SPrintDocumentParameterType.ArrayDateTime,
            ReadOnly = readOnly,
            AllowsNulls = allowNulls
        };
    }

    /// <summary>
    /// Returns null when ParameterValue is null, and otherwise the value's own ToString, so numbers
    /// and dates follow the current culture's formatting.
    /// </summary>
    public string ValueToString()
    {
        return ParameterValue?.ToString();
    }
}
