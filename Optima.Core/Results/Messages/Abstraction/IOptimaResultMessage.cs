using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using static Optima.Results.Messages.MessageType;

namespace Optima.Results.Messages.Abstraction
{
    /// <summary>
    /// Discriminators are the MessageType member names, so renaming Error, Information or Warning
    /// changes the JSON.
    /// </summary>
    [JsonDerivedType(typeof(ErrorDto), typeDiscriminator: nameof(Error))]
    [JsonDerivedType(typeof(InformationDto), typeDiscriminator: nameof(Information))]
    [JsonDerivedType(typeof(WarningDto), typeDiscriminator: nameof(Warning))]
    [JsonPolymorphic(UnknownDerivedTypeHandling = JsonUnknownDerivedTypeHandling.FallBackToNearestAncestor)]
    public interface IOptimaResultMessage
    {
        [Required]
        string Message { get; }

        [Required]
        IReadOnlyDictionary<string, object> Metadata { get; }

        [Required]
        MessageType Type { get; }
    }
}
