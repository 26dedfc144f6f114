using System;
using System.Collections.Generic;
using Priteno.Results.Messages.Abstraction;

namespace Priteno.Results.Abstraction
{
    /// <summary>
    /// Unlike IResult, success is explicit and may hold errors or not independently of messages.
    /// </summary>
    public interface IPritenoResult
    {
        bool IsSuccess { get; }
        bool IsFail { get; }
        IReadOnlyList<IPritenoResultMessage> Messages { get; }

        T Match<T>(
            Func<IReadOnlyList<IPritenoResultMessage>, T> onSuccess,
            Func<IReadOnlyList<IPritenoResultMessage>, T> onFailure);

        bool HasMessage<TMessage>() where TMessage : IPritenoResultMessage;

        IEnumerable<TMessage> GetMessagesOfType<TMessage>() where TMessage : IPritenoResultMessage;

        IEnumerable<IPritenoResultMessage> GetFilterOutMessages<TMessage>() where TMessage : IPritenoResultMessage;

        void AddMessages(params IPritenoResultMessage[] messages);

        void AddMessages(IEnumerable<IPritenoResultMessage> messages);

        /// <summary>
        /// Returns a new result rather than changing this one, in contrast to AddMessages.
        /// </summary>
        PritenoResult With(params IPritenoResultMessage[] messages);

        PritenoResult With(IEnumerable<IPritenoResultMessage> messages);

        PritenoResult AsOk();

        PritenoResult AsFail();
    }
    
    public interface IPritenoResult<out TValue> : IPritenoResult
    {
        /// <summary>
        /// Value is covariant, so a result of a derived value type can be used as one of its base
        /// type.
        /// </summary>
        TValue Value { get; }
        
        T Match<T>(
            Func<TValue, IReadOnlyList<IPritenoResultMessage>, T> onSuccess,
            Func<IReadOnlyList<IPritenoResultMessage>, T> onFailure);
        
        /// <summary>
        /// Converts to the non-generic result type.
        /// </summary>
        PritenoResult ToConcrete();
    }
}
