using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Optima.Results.Abstraction;
using Optima.Results.JsonConverters.Results;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results
{
	/// <summary>
	/// A Result that carries a value when it succeeds.
	/// </summary>
	[JsonConverter(typeof(ResultJsonConverterFactory))]
	public sealed class Result<TValue> : ResultBase, IResult<TValue>
	{
		private readonly TValue _value;

		private Result(TValue value)
		{
			_value = value;
		}

		private Result(IError error)
			: base(error)
		{
		}

		private Result(IEnumerable<IError> errors)
			: base(errors)
		{
		}

		/// <summary>
		/// Check IsSuccess before reading. A successful result may still hold null or default if Ok
		/// was given one.
		/// </summary>
		public TValue Value => IsFail
			? throw new InvalidOperationException("Result is failed. Value is not set.")
			: _value;

		public static Result<TValue> Ok(TValue value)
		{
			return new Result<TValue>(value);
		}

		public static Result<TValue> Fail()
		{
			// The error has an empty message, but the result is still failed.
			return new Result<TValue>(new ErrorDto(string.Empty));
		}

		public static Result<TValue> Fail(String errorMessage)
		{
			return new Result<TValue>(new ErrorDto(errorMessage));
		}

		public static Result<TValue> Fail(IError error)
		{
			return new Result<TValue>(error);
		}

		public static Result<TValue> Fail(IEnumerable<IError> errors)
		{
			return new Result<TValue>(errors);
		}

		public Result ToConcrete()
		{
			// The value is dropped; only success or the errors carry over.
			return IsSuccess ? Result.Ok() : Result.Fail(Errors);
		}
	}
}
