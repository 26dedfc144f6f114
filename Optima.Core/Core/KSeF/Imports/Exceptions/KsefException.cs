using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace Optima.Core.KSeF.Imports.Exceptions
{
    /// <summary>
    /// Carries the web service error text and the component error text, and both survive
    /// serialization.
    /// </summary>
    [Serializable]
    public class KsefException : Exception
    {
        /// <summary>
        /// Set by the constructor that takes both errors, and when the exception is deserialized.
        /// </summary>
        public string WebServiceError { get; }
        public string ComponentError { get; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public KsefException()
        {
        }

        /// <summary>
        /// Constructor with message.
        /// </summary>
        /// <param name="message"></param>
        public KsefException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor with message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public KsefException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructor with the errors of a failed connector result; the message joins them.
        /// </summary>
        public KsefException(string webServiceError, string componentError) : base(BuildMessage(webServiceError, componentError))
        {
            WebServiceError = webServiceError;
            ComponentError = componentError;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        protected KsefException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys must match the names written in GetObjectData; a payload without them makes
            // GetString throw.
            WebServiceError = info.GetString(nameof(WebServiceError));
            ComponentError = info.GetString(nameof(ComponentError));
        }

        /// <summary>
        /// Serialization support.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // This is written after the base data so that both error fields round-trip with the
            // exception.
            info.AddValue(nameof(WebServiceError), WebServiceError);
            info.AddValue(nameof(ComponentError), ComponentError);
        }

        /// <summary>
        /// Joins the non-blank errors with newlines, for example "[WebServiceError] x" followed by
        /// "[ComponentError] y", and falls back to a generic message when both are blank.
        /// </summary>
        private static string BuildMessage(string _webServiceError, string _componentError)
        {
            var parts = new List<string>();

            if (!string.IsNullOrWhiteSpace(_webServiceError))
                parts.Add("[WebServiceError] " + _webServiceError);

            if (!string.IsNullOrWhiteSpace(_componentError))
                parts.Add("[ComponentError] " + _componentError);

            if (parts.Count == 0)
                parts.Add("Unknown error while processing KSeF result.");

            return string.Join(Environment.NewLine, parts);
        }
    }

    /// <summary>
    /// The exception that is thrown when more than one document was found where only one was expected (e.g. when downloading a single invoice or UPO).
    /// </summary>
    public class MultipleDocumentsFoundException : KsefException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MultipleDocumentsFoundException() : base("Many documents were found, at most one was expected.")
        {
        }

        /// <summary>
        /// Constructor with message.
        /// </summary>
        /// <param name="message"></param>
        public MultipleDocumentsFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor with message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public MultipleDocumentsFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The exception that is thrown when no documents are found that match the specified criteria (e.g. when downloading invoices or UPOs).
    /// </summary>
    public class NoDocumentsFoundException : KsefException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public NoDocumentsFoundException() : base("No documents were found that match the specified criteria.")
        {
        }

        /// <summary>
        /// Constructor with message.
        /// </summary>
        /// <param name="message"></param>
        public NoDocumentsFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor with message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public NoDocumentsFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
