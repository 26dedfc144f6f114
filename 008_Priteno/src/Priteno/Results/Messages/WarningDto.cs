using System.Collections.Generic;
using JetBrains.Annotations;
using Priteno.Results.Messages.Abstraction;

namespace Priteno.Results.Messages;

/// <summary>
/// Warning message; it implements IError as ErrorDto does, but its Type reports Warning.
/// </summary>
[PublicAPI]
public class WarningDto : PritenoResultMessageBase, IError
{
    public WarningDto(string message) : base(message)
    {
    }

    public WarningDto(string message, IDictionary<string, object> metadata) : base(message, metadata)
    {
    }

    /// <summary>
    /// Type is Warning even though the class implements IError, so checks on Type and checks on
    /// IError can disagree.
    /// </summary>
    public override MessageType Type => MessageType.Warning;
}
