using System;
using System.Collections.Generic;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Abstraction
{
    /// <summary>
    /// Unlike IResult, success is explicit and may hold errors or not independently of messages.
    /// </summary>
    public interface IOptimaResult
    {
        bool IsSuccess { get; }
        bool IsFail { get; }
        IReadOnlyList<IOptimaResultMessage> Messages { get; }

        T Match<T>(
            Func<IReadOnlyList<IOptimaResultMessage>, T> onSuccess,
            Func<IReadOnlyList<IOptimaResultMessage>, T> onFailure);

        bool HasMessage<TMessage>() where TMessage : IOptimaResultMessage;

        IEnumerable<TMessage> GetMessagesOfType<TMessage>() where TMessage : IOptimaResultMessage;

        IEnumerable<IOptimaResultMessage> GetFilterOutMessages<TMessage>() where TMessage : IOptimaResultMessage;

        void AddMessages(params IOptimaResultMessage[] messages);

        void AddMessages(IEnumerable<IOptimaResultMessage> messages);

        /// <summary>
        /// Returns a new result rather than changing this one, in contrast to AddMessages.
        /// </summary>
        OptimaResult With(params IOptimaResultMessage[] messages);

        OptimaResult With(IEnumerable<IOptimaResultMessage> messages);

        OptimaResult AsOk();

        OptimaResult AsFail();
    }
    
    public interface IOptimaResult<out TValue> : IOptimaResult
    {
        /// <summary>
        /// Value is covariant, so a result of a derived value type can be used as one of its base
        /// type.
        /// </summary>
        TValue Value { get; }
        
        T Match<T>(
            Func<TValue, IReadOnlyList<IOptimaResultMessage>, T> onSuccess,
            Func<IReadOnlyList<IOptimaResultMessage>, T> onFailure);
        
        /// <summary>
        /// Converts to the non-generic result type.
        /// </summary>
        OptimaResult ToConcrete();
    }
}
