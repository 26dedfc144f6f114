/*
 * Holds the information, warning and error messages of an operation as three read-only lists,
 * exposed through matching properties. Instances come from the public constructor, from the static
 * factories, or from JSON deserialization through the private constructor. The factories fill each
 * unused list with an empty array. This class never replaces the lists after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Optima.Results.Messages;

// ReSharper disable InconsistentNaming
#nullable enable
namespace Optima.Results {

/// <summary>
/// Сборник сообщений результата. Без поддержки каскадов
/// </summary>
[PublicAPI]
[Obsolete("This class will be replaced by OptimaResult")]
public sealed class OptimaLogs {
    private readonly IReadOnlyList<InformationDto> informationMessages;
    private readonly IReadOnlyList<WarningDto> warningMessages;
    private readonly IReadOnlyList<ErrorDto> errorMessages;

    public IReadOnlyList<InformationDto> Information => informationMessages;
    public IReadOnlyList<WarningDto> Warnings => warningMessages;
    public IReadOnlyList<ErrorDto> Errors => errorMessages;

    /// <summary>
    /// Copies each sequence with ToList, so a lazy source is enumerated only once. Later changes to
    /// the caller's collection do not reach this instance, and a null argument throws
    /// ArgumentNullException.
    /// </summary>
    public OptimaLogs(IEnumerable<InformationDto> information, IEnumerable<WarningDto> warnings, IEnumerable<ErrorDto> errors) {
        informationMessages = information.ToList();
        warningMessages     = warnings.ToList();
        errorMessages       = errors.ToList();
    }

    /// <summary>
    /// Used by System.Text.Json. Its parameter names match the Information, Warnings and Errors
    /// properties so the serializer can bind them, and the deserialized lists are stored as given,
    /// without copying.
    /// </summary>
    [JsonConstructor]
    private OptimaLogs(IReadOnlyList<InformationDto> information, IReadOnlyList<WarningDto> warnings, IReadOnlyList<ErrorDto> errors) {
        informationMessages = information;
        warningMessages     = warnings;
        errorMessages       = errors;
    }

    /// <summary>
    /// Успешный результат
    /// </summary>
    public static OptimaLogs Empty() => new OptimaLogs(Array.Empty<InformationDto>(), Array.Empty<WarningDto>(), Array.Empty<ErrorDto>());

    /// <summary>
    /// Создать результат с информационным уведомлениями
    /// </summary>
    public static OptimaLogs FromInformation(IEnumerable<InformationDto> information) => new OptimaLogs(information, Array.Empty<WarningDto>(), Array.Empty<ErrorDto>());

    /// <summary>
    /// Создать результат с предупреждениями
    /// </summary>
    public static OptimaLogs FromWarnings(IEnumerable<WarningDto> warnings) => new OptimaLogs(Array.Empty<InformationDto>(), warnings, Array.Empty<ErrorDto>());

    /// <summary>
    /// Создать результат с ошибкой
    /// </summary>
    public static OptimaLogs FromError(ErrorDto error) => new OptimaLogs(Array.Empty<InformationDto>(), Array.Empty<WarningDto>(), new[] { error });

    /// <summary>
    /// Создать результат с несколькими ошибками
    /// </summary>
    public static OptimaLogs FromErrors(IEnumerable<ErrorDto> errors) => new OptimaLogs(Array.Empty<InformationDto>(), Array.Empty<WarningDto>(), errors);
}

}
