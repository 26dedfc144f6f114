using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using static Priteno.Results.Messages.MessageType;

namespace Priteno.Results.Messages.Abstraction
{
    /// <summary>
    /// Discriminators are the MessageType member names, so renaming Error, Information or Warning
    /// changes the JSON.
    /// </summary>
    [JsonDerivedType(typeof(ErrorDto), typeDiscriminator: nameof(Error))]
    [JsonDerivedType(typeof(InformationDto), typeDiscriminator: nameof(Information))]
    [JsonDerivedType(typeof(WarningDto), typeDiscriminator: nameof(Warning))]
    [JsonPolymorphic(UnknownDerivedTypeHandling = JsonUnknownDerivedTypeHandling.FallBackToNearestAncestor)]
    public interface IPritenoResultMessage
    {
        [Required]
        string Message { get; }

        [Required]
        IReadOnlyDictionary<string, object> Metadata { get; }

        [Required]
        MessageType Type { get; }
    }
}
