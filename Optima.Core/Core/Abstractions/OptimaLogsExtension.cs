/*
 * Turns everything collected by an IOptimaLogsService into an OptimaResult. Both methods merge the
 * same three message lists in the same order. They differ only in whether they call the Ok or the
 * Fail factory.
 */
using System.Linq;
using Optima.Results;
using Optima.Results.Abstraction;
using Optima.Results.Messages.Abstraction;

namespace Optima.Core.Abstractions
{
    public static class OptimaLogsExtension
    {
        public static OptimaResult GetOkOptimaResult(this IOptimaLogsService optimaLogsService)
        {
            var optimaLogs = optimaLogsService.GetLogs();

            // The order is information, then warnings, then errors. The explicit Concat type
            // argument lets the three lists join as one IOptimaResultMessage sequence, and ToArray
            // materializes it before it is passed on.
            var combinedMessages = optimaLogs.Information
                .Concat<IOptimaResultMessage>(optimaLogs.Warnings)
                .Concat(optimaLogs.Errors)
                .ToArray();

            return OptimaResult.Ok(combinedMessages);
        }

        /// <summary>
        /// The caller decides whether the result is a failure; the result is Fail even when the
        /// error list is empty.
        /// </summary>
        public static OptimaResult GetFailOptimaResult(this IOptimaLogsService optimaLogsService)
        {
            var optimaLogs = optimaLogsService.GetLogs();

            var combinedMessages = optimaLogs.Information
                .Concat<IOptimaResultMessage>(optimaLogs.Warnings)
                .Concat(optimaLogs.Errors)
                .ToArray();

            return OptimaResult.Fail(combinedMessages);
        }
    }
}
