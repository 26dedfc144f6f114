/*
 * Defines an error message whose Type is MessageType.Error; it implements IError, and JSON
 * deserialization builds it through the message-only constructor.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Messages;

[PublicAPI]
public class ErrorDto : OptimaResultMessageBase, IError
{
    [JsonConstructor]
    public ErrorDto(string message) : base(message)
    {
    }

    public ErrorDto(string message, IDictionary<string, object> metadata) : base(message, metadata)
    {
    }

    public override MessageType Type => MessageType.Error;
}
