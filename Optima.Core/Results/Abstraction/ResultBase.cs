/*
 * Base class for results whose outcome depends only on an immutable error list. Success means the
 * list is empty. The list is fixed once by a constructor, so a result never changes state after
 * creation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using JetBrains.Annotations;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Abstraction
{
    /// <summary>
    /// Failure here is derived from the error list rather than stored, unlike OptimaResultBase.
    /// </summary>
    [PublicAPI]
    public abstract class ResultBase : IResult
    {
        /// <summary>
        /// Assigned only in constructors. IsFail is true when this holds at least one error, so
        /// passing an empty sequence to the enumerable constructor yields a success.
        /// </summary>
        private readonly ImmutableList<IError> _errors;
        /// <inheritdoc />
        public bool IsSuccess => !IsFail;

        /// <inheritdoc />
        public bool IsFail => _errors.Any();

        /// <inheritdoc />
        public IReadOnlyList<IError> Errors => _errors;

        protected ResultBase()
        {
            _errors = ImmutableList<IError>.Empty;
        }

        /// <summary>
        /// Wraps the text in one ErrorDto, giving a failed result with exactly one error.
        /// </summary>
        protected ResultBase(string errorMessage)
            : this(new Messages.ErrorDto(errorMessage))
        {
        }

        protected ResultBase(IError error)
        {
            _errors = ImmutableList.Create(error);
        }

        protected ResultBase(IEnumerable<IError> errors)
        {
            _errors = ImmutableList.ToImmutableList(errors);
        }

        /// <inheritdoc />
        public T Match<T>(Func<T> onSuccess, Func<IReadOnlyList<IError>, T> onFailure)
        {
            return IsSuccess
                ? onSuccess()
                : onFailure(Errors);
        }

        /// <inheritdoc />
        public bool HasError<TError>() where TError : IError
        {
            // Matches by runtime type, so errors derived from TError also count.
            return _errors.OfType<TError>().Any();
        }

        public override string ToString()
        {
            return $"{GetType().Name} {{ IsSuccess = {IsSuccess} }}"; 
        }
    }
}
