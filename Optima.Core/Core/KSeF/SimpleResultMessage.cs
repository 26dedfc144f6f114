using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;
using System;
using System.Collections.Generic;

namespace Optima.Core.KSeF
{
    /// <summary>
    /// Komunikat wynikowy dla operacji KSeF - oparty na Optima.Results.Messages.
    /// </summary>
    public class SimpleResultMessage : IOptimaResultMessage
    {
        /// <summary>
        /// All fields are readonly, so a message does not change after it is constructed.
        /// </summary>
        private readonly string _message;
        private readonly IReadOnlyDictionary<string, object> _metadata;
        private readonly MessageType _type;

        /// <summary>
        /// Tworzy nowy komunikat wynikowy.
        /// </summary>
        /// <param name="message">Tekst komunikatu</param>
        /// <param name="type">Typ komunikatu (wyrażony jako neutralny <see cref="MessageType"/> z Optima.Results).</param>
        /// <param name="metadata">Opcjonalne metadane komunikatu.</param>
        public SimpleResultMessage(string message, MessageType type = MessageType.Information,
            IReadOnlyDictionary<string, object> metadata = null)
        {
            // A null message is rejected at once, so Message and ToString never return null.
            _message = message ?? throw new ArgumentNullException(nameof(message));
            _type = type;
            // Missing metadata becomes an empty dictionary, so readers can look up keys without
            // null checks.
            _metadata = metadata ?? new Dictionary<string, object>();
        }

        /// <inheritdoc/>
        public string Message => _message;

        /// <inheritdoc/>
        public IReadOnlyDictionary<string, object> Metadata => _metadata;

        /// <summary>
        /// Typ komunikatu (Information, Warning, Error).
        /// </summary>
        public MessageType Type => _type;

        /// <inheritdoc/>
        public override string ToString() => Message;
    }
}
