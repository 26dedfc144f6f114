/*
 * Message severity levels, ordered Information, Warning, Error.
 */
namespace Optima.Results.Messages
{
    public enum MessageType
    {
        Information,
        Warning,
        Error
    }
}
