/*
 * Defines the non-generic result, with no value, that carries errors through the base class. The
 * constructors are private, so every instance comes from a static factory: Ok uses the
 * parameterless base constructor, and the Fail overloads pass a message, one error or a sequence
 * of errors to the base. The generic Ok and Fail overloads only forward to Result<TValue>. JSON
 * serialization goes through the converter factory named in the attribute.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Optima.Results.Abstraction;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;
using Optima.Results.JsonConverters.Results;

namespace Optima.Results
{
	[JsonConverter(typeof(ResultJsonConverterFactory))]
	public sealed class Result : ResultBase
	{
		private Result()
		{
		}

		private Result(String errorMessage)
			: base(errorMessage)
		{
		}

		private Result(IError error)
			: base(error)
		{
		}

		private Result(IEnumerable<IError> errors)
			: base(errors)
		{
		}

		public static Result Ok()
		{
			return new Result();
		}

		public static Result Fail()
		{
			// Even the argumentless Fail records one error object, built from an empty string; the
			// IError cast selects the single-error constructor.
			return new Result((IError)new ErrorDto(string.Empty));
		}

		public static Result Fail(String errorMessage)
		{
			return new Result(errorMessage);
		}

		public static Result Fail(IError error)
		{
			return new Result(error);
		}

		public static Result Fail(IEnumerable<IError> errors)
		{
			return new Result(errors);
		}

		public static Result<TValue> Ok<TValue>(TValue value)
		{
			return Result<TValue>.Ok(value);
		}

		public static Result<TValue> Fail<TValue>()
		{
			return Result<TValue>.Fail();
		}

		public static Result<TValue> Fail<TValue>(String errorMessage)
		{
			return Result<TValue>.Fail(errorMessage);
		}

		public static Result<TValue> Fail<TValue>(ErrorDto error)
		{
			// Casting the ErrorDto to IError selects Result<TValue>'s single-error Fail overload.
			return Result<TValue>.Fail((IError)error);
		}

		public static Result<TValue> Fail<TValue>(IEnumerable<IError> errors)
		{
			return Result<TValue>.Fail(errors);
		}
	}
}
