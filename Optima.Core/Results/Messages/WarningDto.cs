/*
 * Defines a warning message whose Type is MessageType.Warning; it implements IError as ErrorDto
 * does, and JSON deserialization builds it through the message-only constructor.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Messages;

[PublicAPI]
public class WarningDto : OptimaResultMessageBase, IError
{
    [JsonConstructor]
    public WarningDto(string message) : base(message)
    {
    }

    public WarningDto(string message, IDictionary<string, object> metadata) : base(message, metadata)
    {
    }

    public override MessageType Type => MessageType.Warning;
}
