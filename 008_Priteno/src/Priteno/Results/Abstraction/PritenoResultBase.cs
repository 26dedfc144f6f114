using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using JetBrains.Annotations;
using Priteno.Results.Messages.Abstraction;

namespace Priteno.Results.Abstraction
{
    /// <summary>
    /// Success state is fixed at construction, but the message list stays mutable through
    /// AddMessages, so a shared instance can gain messages after it is returned.
    /// </summary>
    public abstract class PritenoResultBase : IPritenoResult
    {
        private readonly List<IPritenoResultMessage> _messages;
        private readonly bool _isSuccess;
        /// <inheritdoc />
        [Required]
        public bool IsSuccess => _isSuccess;

        /// <summary>
        /// Derived from IsSuccess, so it is kept out of JSON to avoid a second field that could
        /// disagree on deserialization.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        /// <inheritdoc />
        public bool IsFail => !_isSuccess;

        protected PritenoResultBase(bool isSuccess)
        {
            _messages = new List<IPritenoResultMessage>();
            _isSuccess = isSuccess;
        }

        /// <inheritdoc />
        public T Match<T>(
            [InstantHandle]
            Func<IReadOnlyList<IPritenoResultMessage>, T> onSuccess,
            [InstantHandle]
            Func<IReadOnlyList<IPritenoResultMessage>, T> onFailure)
        {
            // Both callbacks receive the live internal list, not a copy; later AddMessages calls
            // show up in what they were handed.
            return IsSuccess
                ? onSuccess(_messages)
                : onFailure(_messages);
        }

        /// <inheritdoc />
        [Required]
        public IReadOnlyList<IPritenoResultMessage> Messages => _messages;

        /// <inheritdoc />
        public bool HasMessage<TMessage>() where TMessage : IPritenoResultMessage
        {
            return GetMessagesOfType<TMessage>().Any();
        }

        /// <inheritdoc />
        public IEnumerable<TMessage> GetMessagesOfType<TMessage>() where TMessage : IPritenoResultMessage
        {
            // Filters lazily, so enumerating after adding messages reflects the additions.
            return _messages.OfType<TMessage>();
        }

        /// <inheritdoc />
        public IEnumerable<IPritenoResultMessage> GetFilterOutMessages<TMessage>() where TMessage : IPritenoResultMessage
        {
            // Keeps every message that is not a TMessage, including subtypes of other message
            // types.
            return _messages.Where(message => !(message is TMessage));
        }

        /// <inheritdoc />
        public void AddMessages(params IPritenoResultMessage[] messages)
        {
            // Duplicates are kept; a null array throws from AddRange.
            _messages.AddRange(messages);
        }

        /// <inheritdoc />
        public void AddMessages(IEnumerable<IPritenoResultMessage> messages)
        {
            _messages.AddRange(messages);
        }

        /// <inheritdoc />
        public PritenoResult With(params IPritenoResultMessage[] messages)
        {
            return With(messages.AsEnumerable());
        }

        /// <inheritdoc />
        public PritenoResult With(IEnumerable<IPritenoResultMessage> messages)
        {
            // Builds a new result with the same success state, leaving this instance unchanged.
            var toBeReturned = IsSuccess
                ? PritenoResult.Ok()
                : PritenoResult.Fail();

            // Existing messages come first, then the new ones, in their given order.
            toBeReturned.AddMessages(Messages.Concat(messages));

            return toBeReturned;
        }

        /// <inheritdoc />
        public PritenoResult AsOk()
        {
            // Copies all messages onto a fresh success result whatever the current state, e.g. a
            // failed result with two errors becomes a success still holding both.
            return PritenoResult
                .Ok()
                .With(Messages);
        }

        /// <inheritdoc />
        public PritenoResult AsFail()
        {
            return PritenoResult
                .Fail()
                .With(Messages);
        }
    }
}
