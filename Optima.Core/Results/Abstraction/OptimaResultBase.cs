using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using JetBrains.Annotations;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Abstraction
{
    /// <summary>
    /// Success state is fixed at construction, but the message list stays mutable through
    /// AddMessages, so a shared instance can gain messages after it is returned.
    /// </summary>
    public abstract class OptimaResultBase : IOptimaResult
    {
        private readonly List<IOptimaResultMessage> _messages;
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

        protected OptimaResultBase(bool isSuccess)
        {
            _messages = new List<IOptimaResultMessage>();
            _isSuccess = isSuccess;
        }

        /// <inheritdoc />
        public T Match<T>(
            [InstantHandle]
            Func<IReadOnlyList<IOptimaResultMessage>, T> onSuccess,
            [InstantHandle]
            Func<IReadOnlyList<IOptimaResultMessage>, T> onFailure)
        {
            // Both callbacks receive the live internal list, not a copy; later AddMessages calls
            // show up in what they were handed.
            return IsSuccess
                ? onSuccess(_messages)
                : onFailure(_messages);
        }

        /// <inheritdoc />
        [Required]
        public IReadOnlyList<IOptimaResultMessage> Messages => _messages;

        /// <inheritdoc />
        public bool HasMessage<TMessage>() where TMessage : IOptimaResultMessage
        {
            return GetMessagesOfType<TMessage>().Any();
        }

        /// <inheritdoc />
        public IEnumerable<TMessage> GetMessagesOfType<TMessage>() where TMessage : IOptimaResultMessage
        {
            // Filters lazily, so enumerating after adding messages reflects the additions.
            return _messages.OfType<TMessage>();
        }

        /// <inheritdoc />
        public IEnumerable<IOptimaResultMessage> GetFilterOutMessages<TMessage>() where TMessage : IOptimaResultMessage
        {
            // Keeps every message that is not a TMessage, including subtypes of other message
            // types.
            return _messages.Where(message => !(message is TMessage));
        }

        /// <inheritdoc />
        public void AddMessages(params IOptimaResultMessage[] messages)
        {
            // Duplicates are kept; a null array throws from AddRange.
            _messages.AddRange(messages);
        }

        /// <inheritdoc />
        public void AddMessages(IEnumerable<IOptimaResultMessage> messages)
        {
            _messages.AddRange(messages);
        }

        /// <inheritdoc />
        public OptimaResult With(params IOptimaResultMessage[] messages)
        {
            return With(messages.AsEnumerable());
        }

        /// <inheritdoc />
        public OptimaResult With(IEnumerable<IOptimaResultMessage> messages)
        {
            // Builds a new result with the same success state, leaving this instance unchanged.
            var toBeReturned = IsSuccess
                ? OptimaResult.Ok()
                : OptimaResult.Fail();

            // Existing messages come first, then the new ones, in their given order.
            toBeReturned.AddMessages(Messages.Concat(messages));

            return toBeReturned;
        }

        /// <inheritdoc />
        public OptimaResult AsOk()
        {
            // Copies all messages onto a fresh success result whatever the current state, e.g. a
            // failed result with two errors becomes a success still holding both.
            return OptimaResult
                .Ok()
                .With(Messages);
        }

        /// <inheritdoc />
        public OptimaResult AsFail()
        {
            return OptimaResult
                .Fail()
                .With(Messages);
        }
    }
}
