using System.Collections.Generic;
using JetBrains.Annotations;
using Priteno.Results.Messages.Abstraction;

namespace Priteno.Results.Messages;

/// <summary>
/// Informational message; unlike ErrorDto and WarningDto it does not implement IError.
/// </summary>
[PublicAPI]
public class InformationDto : PritenoResultMessageBase
{
    public InformationDto(string message) : base(message)
    {
    }

    public InformationDto(string message, IDictionary<string, object> metadata) : base(message, metadata)
    {
    }

    public override MessageType Type => MessageType.Information;
}
