/*
 * Turns COM errors into message ids and then into text for the user. It searches an exception and
 * its inner exceptions for the first COM exception with a usable id. One known id is mapped to a
 * localized resource string, and an exception with no such COM error falls back to a generic
 * resource string.
 */
using System.Runtime.InteropServices;
using Optima.Core.Abstractions.Resources;

namespace Optima.Core.Abstractions
{
    public static partial class ExceptionExtensions
    {
        public static int? GetOptimaMessageId(this COMException exception)
        {
            var errorCode = exception.ErrorCode;

            // A negative HRESULT is shifted by subtracting the base, with the arithmetic done in
            // long and wrapped back to int. For example, 0x80057BE0 gives 31712 and 0x80050001
            // gives 1; 0x80040000 gives a negative number, which becomes null.
            if (errorCode < 0)
                errorCode = (int)(errorCode - 0x80050000L);

            return errorCode > 0 ? errorCode : null;
        }

        public static string GetComUserFriendlyMessage(this Exception exception)
        {
            return exception.GetComExceptionMessage() ?? MainResources.UnexpectedError;
        }

        /// <summary>
        /// Recurses down InnerException and returns the first match. It returns null when the chain
        /// ends without a COM exception that has a positive id.
        /// </summary>
        private static string? GetComExceptionMessage(this Exception exception)
        {
            if (exception is COMException comException && comException.GetOptimaMessageId() != null)
            {
                return comException.GetComErrorMessage();
            }

            return exception.InnerException?.GetComExceptionMessage();
        }

        private static string GetComErrorMessage(this COMException exception)
        {
            var errorCode = exception.GetOptimaMessageId();

            // Translate erorrs
            if (errorCode == 31712)
                return MainResources.NoAmountsForTheTaxpayer;

            return exception.Message;
        }
    }
}
