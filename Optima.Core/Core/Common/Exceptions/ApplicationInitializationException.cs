/*
 * Exception that wraps a message and an inner exception; it adds no members of its own.
 */
using System;

namespace Optima.Core.Common.Exceptions
{
    public class ApplicationInitializationException : Exception
    {
        public ApplicationInitializationException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
