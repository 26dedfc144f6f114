/*
 * Exception that carries only a message, with no inner exception or extra data.
 */
using System;

namespace Optima.Core.KSeF.Configuration
{
    public class IncorrectKsefConfigurationException : Exception
    {
        public IncorrectKsefConfigurationException(string message)
            : base(message)
        { }
    }
}
