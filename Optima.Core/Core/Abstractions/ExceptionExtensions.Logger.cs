/*
 * Logs an exception at Error level, unless a message can be taken from a COM exception somewhere
 * in its inner-exception chain; in that case it is logged at Information level instead.
 */
using Microsoft.Extensions.Logging;

namespace Optima.Core.Abstractions
{
    public static partial class ExceptionExtensions
    {
        public static void LogOptimaException(this ILogger logger, Exception exception, string? logMessage = null, params object?[]? args)
        {
            // An empty or null result here means no COM exception in the chain carried a message
            // id, so the Error path is taken.
            if (string.IsNullOrEmpty(exception.GetComExceptionMessage()))
            {
                logger.LogError(exception, logMessage ?? "Log Optima Exception", args);
                return;
            }

            logger.LogInformation(exception, logMessage ?? "Log Optima Exception", args);
        }
    }
}
