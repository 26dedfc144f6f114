/*
 * Kinds of value a document parameter may hold, scalar or array.
 */
namespace Optima.Printing.sPrint.Base.Document;

public enum SPrintDocumentParameterType
{
    String,
    Int64,
    Double,
    Boolean,
    DateTime,
    ArrayString,
    ArrayInt64,
    ArrayDouble,
    ArrayBoolean,
    ArrayDateTime,
    Guid,
    TimeSpan
}
