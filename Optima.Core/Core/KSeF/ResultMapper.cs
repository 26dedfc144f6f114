/*
 * Converts connector results into OptimaResult values: a success passes the source through with an
 * optional informational note, and a failure becomes a Fail with one error message per reported
 * error. The sequence overload maps lazily through the single-result Map. GetErrorMessages builds
 * the same error messages for a non-generic Result.
 */
using Optima.Results;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Core.KSeF
{
    // Inside the namespace, so Result names the connector's result and not Optima.Results.Result.
    using KSeFConnector.Common;

    public static class ResultMapper
    {
        /// <summary>
        /// The source itself becomes the payload, so callers keep the connector result. On success
        /// the messages array is empty unless the token was refreshed.
        /// </summary>
        public static OptimaResult<Result<T>> Map<T>(Result<T> source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            var messages = new List<IOptimaResultMessage>();

            if (source.IsSuccess)
            {
                if (source.WasAccessTokenRefreshed)
                {
                    messages.Add(new SimpleResultMessage(
                        "Access token was refreshed.",
                        MessageType.Information));
                }

                return OptimaResult<Result<T>>.Ok(source, messages.ToArray());
            }

            // Both errors can be reported together: a source with a component error and a web
            // service error yields two messages, component first.
            if (source.ComponentError != null)
            {
                messages.Add(new SimpleResultMessage(
                    "Component error: " + source.ComponentError.Message,
                    MessageType.Error));
            }

            if (source.WebServiceError != null)
            {
                messages.Add(new SimpleResultMessage(
                    "WebService error: " + source.WebServiceError.Message,
                    MessageType.Error));
            }

            // Keeps a Fail from carrying zero messages when an unsuccessful source names no error.
            if (!messages.Any())
            {
                messages.Add(new SimpleResultMessage(
                    "Unknown error",
                    MessageType.Error));
            }

            return OptimaResult<Result<T>>.Fail(messages.ToArray());
        }

        /// <summary>
        /// The null check sits outside the iterator so it fires when Map is called. Inside a yield
        /// method it would wait until the first MoveNext.
        /// </summary>
        public static IEnumerable<OptimaResult<Result<T>>> Map<T>(IEnumerable<Result<T>> sources)
        {
            if (sources == null)
                throw new ArgumentNullException(nameof(sources));

            return MapIterator(sources);
        }

        /// <summary>
        /// Each element is mapped only as the caller enumerates, so a null element throws at that
        /// point.
        /// </summary>
        private static IEnumerable<OptimaResult<Result<T>>> MapIterator<T>(IEnumerable<Result<T>> sources)
        {
            foreach (var source in sources)
            {
                yield return Map(source);
            }
        }

        /// <summary>
        /// Reads only the two error properties and never checks IsSuccess, so a result with neither
        /// error yields the single Unknown error message. A null result throws on the first
        /// property access.
        /// </summary>
        public static List<IOptimaResultMessage> GetErrorMessages(Result result)
        {
            var errorMessages = new List<IOptimaResultMessage>();
            if (result.ComponentError != null)
            {
                errorMessages.Add(new SimpleResultMessage(
                    "Component error: " + result.ComponentError.Message,
                    MessageType.Error));
            }

            if (result.WebServiceError != null)
            {
                errorMessages.Add(new SimpleResultMessage(
                    "WebService error: " + result.WebServiceError.Message,
                    MessageType.Error));
            }

            if (!errorMessages.Any())
            {
                errorMessages.Add(new SimpleResultMessage(
                    "Unknown error",
                    MessageType.Error));
            }

            return errorMessages;
        }

    }
}
