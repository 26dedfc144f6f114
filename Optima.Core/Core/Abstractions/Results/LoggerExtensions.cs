/*
 * Logs an IOptimaResult at Debug level. It splits the result's messages into information, warning
 * and error text. The three lists are passed as structured arguments to a template built from the
 * caller's message.
 */
using Microsoft.Extensions.Logging;
using Optima.Results.Abstraction;
using Optima.Results.Messages;
using System.Linq;
using System.Collections.Generic;

namespace Optima.Core.Abstractions.Results
{
    public static class LoggerExtensions
    {
        public static void LogDebug(this ILogger logger, IOptimaResult optimaResult, string? message)
        {
            var logTemplate = FormatLogMessage(message);
            var (informationMessages, warningsMessages, errorsMessages) = Unpackage(optimaResult);

            // The second argument is a string, so this call resolves to the
            // Microsoft.Extensions.Logging overload that takes a template and params arguments,
            // not to this method.
            logger.LogDebug(logTemplate, informationMessages, warningsMessages, errorsMessages);
        }

        /// <summary>
        /// A null message adds nothing to the start of the template. The three placeholders must
        /// match the three arguments passed above. Braces inside message would be read as extra
        /// placeholders.
        /// </summary>
        private static string FormatLogMessage(string? message) =>
            message + "\n\tInformation: {Information}\n\tWarnings: {Warnings}\n\tErrors: {Errors}.";

        /// <summary>
        /// The Selects are lazy: nothing is enumerated here, only later when the logger formats the
        /// arguments.
        /// </summary>
        private static (IEnumerable<string> informationMessages, IEnumerable<string> warningsMessages, IEnumerable<string> errorsMessages) Unpackage(IOptimaResult optimaResult)
        {
            var informationMessages = optimaResult.GetMessagesOfType<InformationDto>().Select(info => info.Message);
            var warningsMessages = optimaResult.GetMessagesOfType<WarningDto>().Select(warning => warning.Message);
            var errorsMessages = optimaResult.GetMessagesOfType<ErrorDto>().Select(error => error.Message);

            return (informationMessages, warningsMessages, errorsMessages);
        }
    }
}
