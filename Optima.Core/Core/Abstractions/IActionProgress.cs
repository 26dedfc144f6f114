namespace Optima.Core.Abstractions;

/// <summary>
/// Provides a common interface for reporting action progress messages. Used to decouple
/// CLI logging services from service logic.
/// </summary>
public interface IActionProgress
{
    /// <summary>
    /// Reports an informational message.
    /// </summary>
    /// <param name="message">The message template.</param>
    /// <param name="metadata">
    /// Optional key-value pairs that the implementation may use to enrich the message.
    /// </param>
    void Info(string message, IReadOnlyDictionary<string, object>? metadata = null);

    /// <summary>Reports a warning message.</summary>
    void Warn(string message, IReadOnlyDictionary<string, object>? metadata = null);

    /// <summary>Reports an error message.</summary>
    void Error(string message, IReadOnlyDictionary<string, object>? metadata = null);
}
