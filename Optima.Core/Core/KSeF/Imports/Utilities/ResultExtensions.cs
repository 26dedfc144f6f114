using KSeFConnector.Common;
using Optima.Core.KSeF.Imports.Exceptions;

namespace Optima.Core.KSeF.Imports.Utilities
{
    public static class ResultExtensions
    {
        /// <summary>
        /// Turns a failed connector result into a KsefException carrying both of its errors.
        /// </summary>
        public static void ThrowIfFailed(this Result result)
        {
            if (!result.IsSuccess)
            {
                throw new KsefException(result.WebServiceError?.Message, result.ComponentError?.Message);
            }
        }
    }
}
