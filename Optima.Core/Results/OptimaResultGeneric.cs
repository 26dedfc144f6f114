using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Optima.Results.Abstraction;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;
using Optima.Results.JsonConverters.OptimaResults;

namespace Optima.Results
{
	[JsonConverter(typeof(OptimaResultJsonConverterFactory))]
	[PublicAPI]
	public sealed class OptimaResult<TValue> : OptimaResultBase, IOptimaResult<TValue>
	{
		private OptimaResult(Boolean isSuccess)
			: base(isSuccess)
		{
		}

		public T Match<T>(
			Func<TValue, IReadOnlyList<IOptimaResultMessage>, T> onSuccess,
			Func<IReadOnlyList<IOptimaResultMessage>, T> onFailure
		)
		{
			return IsSuccess
				? onSuccess(Value, Messages)
				: onFailure(Messages);
		}

		[Required]
		public TValue Value
		{
			get
			{
				// Reading the value of a failed result throws instead of handing back the default.
				return IsFail
					? throw new InvalidOperationException("Result is failed. Value is not set.")
					: _valueOrDefault!;
			}
			private set
			{
				_valueOrDefault = value;
			}
		}

		public OptimaResult ToConcrete()
		{
			return IsSuccess
				switch
				{
					false => OptimaResult.Fail().With(messages: Messages),
					_ => OptimaResult.Ok().With(messages: Messages)
				};
		}

		public static explicit operator OptimaResult(OptimaResult<TValue> result)
		{
			return result.ToConcrete();
		}

		public static OptimaResult<TValue> Ok(
			TValue value,
			params IOptimaResultMessage[] messages
		)
		{
			OptimaResult<TValue> result = new OptimaResult<TValue>(true) { Value = value };
			result.AddMessages(messages);
			return result;
		}

		public static OptimaResult<TValue> Fail(params IOptimaResultMessage[] messages)
		{
			OptimaResult<TValue> result = new OptimaResult<TValue>(false);
			result.AddMessages(messages);
			return result;
		}

		public static OptimaResult<TValue> Merge(
			TValue value,
			IEnumerable<IOptimaResult> results,
			Func<IEnumerable<IOptimaResult>, Boolean> predicate
		)
		{
			// Materialized once so the predicate and the message gathering see the same items and
			// a lazy source is enumerated only once.
			List<IOptimaResult> resultList = results.ToList();

			return predicate(resultList)
				switch
				{
					// Messages from every input are kept, whether that input succeeded or failed.
					true => OptimaResult<TValue>.Ok(value).With(
						messages: resultList.SelectMany(x => x.Messages).ToArray()
					),
					_ => OptimaResult<TValue>.Fail().With(
						messages: resultList.SelectMany(x => x.Messages).ToArray()
					)
				};
		}

		public static OptimaResult<TValue> MergeAsOk(
			TValue value,
			IEnumerable<IOptimaResult> results
		)
		{
			return OptimaResult<TValue>.Merge(
				value,
				results,
				r =>
				{
					return true;
				}
			);
		}

		public static OptimaResult<TValue> MergeAsFail(IEnumerable<IOptimaResult> results)
		{
			return OptimaResult<TValue>.Fail().With(
				messages: results.SelectMany(x => x.Messages)
			);
		}

		public static OptimaResult<TValue> MergeAllOk(
			TValue value,
			IEnumerable<IOptimaResult> results
		)
		{
			return OptimaResult<TValue>.Merge(
				value,
				results,
				pritenoResults =>
					pritenoResults.All(x =>
					{
						return x.IsSuccess;
					})
			);
		}

		public static OptimaResult<TValue> MergeAnyOk(
			TValue value,
			IEnumerable<IOptimaResult> results
		)
		{
			return OptimaResult<TValue>.Merge(
				value,
				results,
				pritenoResults =>
					pritenoResults.Any(x =>
					{
						return x.IsSuccess;
					})
			);
		}

		public static OptimaResult<TValue> RunResultChain(
			TValue value,
			Func<OptimaResult<TValue>, Boolean> stopPredicate,
			params Func<TValue, OptimaResult<TValue>>[] handlers
		)
		{
			// The chain starts as a success holding the seed value; with no handlers that result
			// is returned unchanged.
			OptimaResult<TValue> bindResult = OptimaResult<TValue>.Ok(value);

			foreach (Func<TValue, OptimaResult<TValue>> func in handlers)
			{
				OptimaResult<TValue> pritenoResult = func(bindResult.Value);
				// When the predicate says stop, the remaining handlers are skipped and a failure
				// is returned with all messages so far plus those of the stopping result.
				if (stopPredicate(pritenoResult))
				{
					return OptimaResult<TValue>.Fail().With(bindResult.Messages).With(
						pritenoResult.Messages
					);
				}

				// Each step rebuilds the running result, so the next handler sees the latest value
				// (a failed step holds none and keeps the previous one) and messages accumulate in
				// handler order.
				bindResult = OptimaResult<TValue>.Ok(pritenoResult.IsFail ? bindResult.Value : pritenoResult.Value).With(
					bindResult.Messages
				).With(pritenoResult.Messages);
			}

			return bindResult;
		}

		public static async Task<OptimaResult<TValue>> RunResultChain(
			TValue value,
			Func<OptimaResult<TValue>, Boolean> stopPredicate,
			params Func<TValue, Task<OptimaResult<TValue>>>[] handlers
		)
		{
			OptimaResult<TValue> bindResult = OptimaResult<TValue>.Ok(value);

			foreach (Func<TValue, Task<OptimaResult<TValue>>> func in handlers)
			{
				// Handlers are awaited in order; none starts before the previous one completes.
				OptimaResult<TValue> pritenoResult = await func(bindResult.Value);
				if (stopPredicate(pritenoResult))
				{
					return OptimaResult<TValue>.Fail().With(bindResult.Messages).With(
						pritenoResult.Messages
					);
				}

				bindResult = OptimaResult<TValue>.Ok(pritenoResult.IsFail ? bindResult.Value : pritenoResult.Value).With(
					bindResult.Messages
				).With(pritenoResult.Messages);
			}

			return bindResult;
		}

		public static OptimaResult<TValue> RunUntilFail(
			TValue value,
			[InstantHandle] params Func<TValue, OptimaResult<TValue>>[] handlers
		)
		{
			return OptimaResult<TValue>.RunResultChain(
				value,
				result =>
				{
					return result.IsFail;
				},
				handlers
			);
		}

		public static async Task<OptimaResult<TValue>> RunUntilFail(
			TValue value,
			[InstantHandle] params Func<TValue, Task<OptimaResult<TValue>>>[] handlers
		)
		{
			return await OptimaResult<TValue>.RunResultChain(
				value,
				result =>
				{
					return result.IsFail;
				},
				handlers
			);
		}

		public static OptimaResult<TValue> RunAll(
			TValue value,
			[InstantHandle] params Func<TValue, OptimaResult<TValue>>[] handlers
		)
		{
			return OptimaResult<TValue>.RunResultChain(
				value,
				r =>
				{
					// The stop predicate never fires, so no handler's outcome ends the chain
					// early.
					return false;
				},
				handlers
			);
		}

		public static async Task<OptimaResult<TValue>> RunAll(
			TValue value,
			[InstantHandle] params Func<TValue, Task<OptimaResult<TValue>>>[] handlers
		)
		{
			return await OptimaResult<TValue>.RunResultChain(
				value,
				r =>
				{
					return false;
				},
				handlers
			);
		}

		public OptimaResult<TValue> With(params IOptimaResultMessage[] messages)
		{
			return With(messages.AsEnumerable());
		}

		/// <summary>
		/// Returns a new result with the same outcome and value; this instance is left unchanged,
		/// and its messages come before the added ones.
		/// </summary>
		public OptimaResult<TValue> With(IEnumerable<IOptimaResultMessage> messages)
		{
			OptimaResult<TValue> result = IsSuccess
				switch
				{
					true => OptimaResult<TValue>.Ok(Value),
					_ => OptimaResult<TValue>.Fail()
				};

			result.AddMessages(Messages.Concat(messages));
			return result;
		}

		public OptimaResult<TValue> AsOk(TValue value)
		{
			return OptimaResult<TValue>.Ok(value).With(messages: Messages);
		}

		public OptimaResult<TValue> AsFail()
		{
			return OptimaResult<TValue>.Fail().With(messages: Messages);
		}

		public OptimaResult<TValue> OkOr(OptimaResult<TValue> other)
		{
			// Returns this when successful, otherwise other; the caller evaluates other either
			// way.
			return IsSuccess switch
			{
				false => other,
				true => this,
			};
		}

		public OptimaResult<TValue> FailOr(OptimaResult<TValue> other)
		{
			return IsFail switch
			{
				false => other,
				_ => this,
			};
		}

		public OptimaResult<TValue> OkOrElse(
			Func<OptimaResult<TValue>> function
		)
		{
			// The function runs only when this result failed, so the fallback is built lazily.
			return IsSuccess switch
			{
				false => function(),
				_ => this,
			};
		}

		public OptimaResult<TValue> FailOrElse(
			Func<OptimaResult<TValue>> function
		)
		{
			return IsFail switch
			{
				false => function(),
				_ => this,
			};
		}

		private TValue _valueOrDefault = default!;
	}
}
