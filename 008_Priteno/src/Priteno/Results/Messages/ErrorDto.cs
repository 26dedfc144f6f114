using System.Collections.Generic;
using JetBrains.Annotations;
using Priteno.Results.Messages.Abstraction;

namespace Priteno.Results.Messages;

/// <summary>
/// Error message for a result, with optional metadata copied into an immutable map by the base
/// class.
/// </summary>
[PublicAPI]
public class ErrorDto : PritenoResultMessageBase, IError
{
    public ErrorDto(string message) : base(message)
    {
    }

    public ErrorDto(string message, IDictionary<string, object> metadata) : base(message, metadata)
    {
    }

    /// <summary>
    /// Fixes this message as an error; the generic result converters rely on Type to tell messages
    /// apart.
    /// </summary>
    public override MessageType Type => MessageType.Error;
}
