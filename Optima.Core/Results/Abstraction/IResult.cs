/*
 * Contracts for operation outcomes: a result exposes success and failure flags plus its errors,
 * and the typed variant also carries a value.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Abstraction
{
    [PublicAPI]
    public interface IResult
    {
        bool IsSuccess { get; }
        bool IsFail { get; }

        IReadOnlyList<IError> Errors { get; }

        bool HasError<TError>() where TError : IError;
    }
    
    /// <summary>
    /// Covariant in TValue, so an IResult&lt;Derived&gt; can stand in for an IResult&lt;Base&gt;.
    /// </summary>
    public interface IResult<out TValue> : IResult
    {
        TValue Value { get; }
        
        Result ToConcrete();
    }
}
