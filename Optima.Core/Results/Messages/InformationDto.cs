/*
 * Defines an informational message whose Type is MessageType.Information; unlike ErrorDto and
 * WarningDto it does not implement IError, and deserialization uses the message-only constructor.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Messages;

[PublicAPI]
public class InformationDto : OptimaResultMessageBase
{
    [JsonConstructor]
    public InformationDto(string message) : base(message)
    {
    }

    public InformationDto(string message, IDictionary<string, object> metadata) : base(message, metadata)
    {
    }

    public override MessageType Type => MessageType.Information;
}
