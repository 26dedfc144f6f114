using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Priteno.Results.Abstraction;
using Priteno.Results.Messages;
using Priteno.Results.Messages.Abstraction;
using PritenoResultConverterFactories;

namespace Priteno.Results
{
	[JsonConverter(typeof(PritenoResultJsonConverterFactory))]
	[PublicAPI]
	public sealed class PritenoResult<TValue> : PritenoResultBase, IPritenoResult<TValue>
	{
		private PritenoResult(Boolean isSuccess)
			: base(isSuccess)
		{
		}

		public T Match<T>(
			Func<TValue, IReadOnlyList<IPritenoResultMessage>, T> onSuccess,
			Func<IReadOnlyList<IPritenoResultMessage>, T> onFailure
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

		public PritenoResult ToConcrete()
		{
			return IsSuccess
				switch
				{
					false => PritenoResult.Fail().With(messages: Messages),
					_ => PritenoResult.Ok().With(messages: Messages)
				};
		}

		public static explicit operator PritenoResult(PritenoResult<TValue> result)
		{
			return result.ToConcrete();
		}

		public static PritenoResult<TValue> Ok(
			TValue value,
			params IPritenoResultMessage[] messages
		)
		{
			PritenoResult<TValue> result = new PritenoResult<TValue>(true) { Value = value };
			result.AddMessages(messages);
			return result;
		}

		public static PritenoResult<TValue> Fail(params IPritenoResultMessage[] messages)
		{
			PritenoResult<TValue> result = new PritenoResult<TValue>(false);
			result.AddMessages(messages);
			return result;
		}

		public static PritenoResult<TValue> Merge(
			TValue value,
			IEnumerable<IPritenoResult> results,
			Func<IEnumerable<IPritenoResult>, Boolean> predicate
		)
		{
			// Materialized once so the predicate and the message gathering see the same items and
			// a lazy source is enumerated only once.
			List<IPritenoResult> resultList = results.ToList();

			return predicate(resultList)
				switch
				{
					// Messages from every input are kept, whether that input succeeded or failed.
					true => PritenoResult<TValue>.Ok(value).With(
						messages: resultList.SelectMany(x => x.Messages).ToArray()
					),
					_ => PritenoResult<TValue>.Fail().With(
						messages: resultList.SelectMany(x => x.Messages).ToArray()
					)
				};
		}

		public static PritenoResult<TValue> MergeAsOk(
			TValue value,
			IEnumerable<IPritenoResult> results
		)
		{
			return PritenoResult<TValue>.Merge(
				value,
				results,
				r =>
				{
					return true;
				}
			);
		}

		public static PritenoResult<TValue> MergeAsFail(IEnumerable<IPritenoResult> results)
		{
			return PritenoResult<TValue>.Fail().With(
				messages: results.SelectMany(x => x.Messages)
			);
		}

		public static PritenoResult<TValue> MergeAllOk(
			TValue value,
			IEnumerable<IPritenoResult> results
		)
		{
			return PritenoResult<TValue>.Merge(
				value,
				results,
				pritenoResults =>
					pritenoResults.All(x =>
					{
						return x.IsSuccess;
					})
			);
		}

		public static PritenoResult<TValue> MergeAnyOk(
			TValue value,
			IEnumerable<IPritenoResult> results
		)
		{
			return PritenoResult<TValue>.Merge(
				value,
				results,
				pritenoResults =>
					pritenoResults.Any(x =>
					{
						return x.IsSuccess;
					})
			);
		}

		public static PritenoResult<TValue> RunResultChain(
			TValue value,
			Func<PritenoResult<TValue>, Boolean> stopPredicate,
			params Func<TValue, PritenoResult<TValue>>[] handlers
		)
		{
			// The chain starts as a success holding the seed value; with no handlers that result
			// is returned unchanged.
			PritenoResult<TValue> bindResult = PritenoResult<TValue>.Ok(value);

			foreach (Func<TValue, PritenoResult<TValue>> func in handlers)
			{
				PritenoResult<TValue> pritenoResult = func(bindResult.Value);
				// When the predicate says stop, the remaining handlers are skipped and a failure
				// is returned with all messages so far plus those of the stopping result.
				if (stopPredicate(pritenoResult))
				{
					return PritenoResult<TValue>.Fail().With(bindResult.Messages).With(
						pritenoResult.Messages
					);
				}

				// Each step rebuilds the running result, so the next handler sees the latest value
				// and messages accumulate in handler order.
				bindResult = PritenoResult<TValue>.Ok(pritenoResult.Value).With(
					bindResult.Messages
				).With(pritenoResult.Messages);
			}

			return bindResult;
		}

		public static async Task<PritenoResult<TValue>> RunResultChain(
			TValue value,
			Func<PritenoResult<TValue>, Boolean> stopPredicate,
			params Func<TValue, Task<PritenoResult<TValue>>>[] handlers
		)
		{
			PritenoResult<TValue> bindResult = PritenoResult<TValue>.Ok(value);

			foreach (Func<TValue, Task<PritenoResult<TValue>>> func in handlers)
			{
				// Handlers are awaited in order; none starts before the previous one completes.
				PritenoResult<TValue> pritenoResult = await func(bindResult.Value);
				if (stopPredicate(pritenoResult))
				{
					return PritenoResult<TValue>.Fail().With(bindResult.Messages).With(
						pritenoResult.Messages
					);
				}

				bindResult = PritenoResult<TValue>.Ok(pritenoResult.Value).With(
					bindResult.Messages
				).With(pritenoResult.Messages);
			}

			return bindResult;
		}

		public static PritenoResult<TValue> RunUntilFail(
			TValue value,
			[InstantHandle] params Func<TValue, PritenoResult<TValue>>[] handlers
		)
		{
			return PritenoResult<TValue>.RunResultChain(
				value,
				result =>
				{
					return result.IsFail;
				},
				handlers
			);
		}

		public static async Task<PritenoResult<TValue>> RunUntilFail(
			TValue value,
			[InstantHandle] params Func<TValue, Task<PritenoResult<TValue>>>[] handlers
		)
		{
			return await PritenoResult<TValue>.RunResultChain(
				value,
				result =>
				{
					return result.IsFail;
				},
				handlers
			);
		}

		public static PritenoResult<TValue> RunAll(
			TValue value,
			[InstantHandle] params Func<TValue, PritenoResult<TValue>>[] handlers
		)
		{
			return PritenoResult<TValue>.RunResultChain(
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

		public static async Task<PritenoResult<TValue>> RunAll(
			TValue value,
			[InstantHandle] params Func<TValue, Task<PritenoResult<TValue>>>[] handlers
		)
		{
			return await PritenoResult<TValue>.RunResultChain(
				value,
				r =>
				{
					return false;
				},
				handlers
			);
		}

		public PritenoResult<TValue> With(params IPritenoResultMessage[] messages)
		{
			return With(messages.AsEnumerable());
		}

		/// <summary>
		/// Returns a new result with the same outcome and value; this instance is left unchanged,
		/// and its messages come before the added ones.
		/// </summary>
		public PritenoResult<TValue> With(IEnumerable<IPritenoResultMessage> messages)
		{
			PritenoResult<TValue> result = IsSuccess
				switch
				{
					true => PritenoResult<TValue>.Ok(Value),
					_ => PritenoResult<TValue>.Fail()
				};

			result.AddMessages(Messages.Concat(messages));
			return result;
		}

		public PritenoResult<TValue> AsOk(TValue value)
		{
			return PritenoResult<TValue>.Ok(value).With(messages: Messages);
		}

		public PritenoResult<TValue> AsFail()
		{
			return PritenoResult<TValue>.Fail().With(messages: Messages);
		}

		public PritenoResult<TValue> OkOr(PritenoResult<TValue> other)
		{
			// Returns this when successful, otherwise other; the caller evaluates other either
			// way.
			return IsSuccess switch
			{
				false => other,
				true => this,
			};
		}

		public PritenoResult<TValue> FailOr(PritenoResult<TValue> other)
		{
			return IsFail switch
			{
				false => other,
				_ => this,
			};
		}

		public PritenoResult<TValue> OkOrElse(
			Func<PritenoResult<TValue>> function
		)
		{
			// The function runs only when this result failed, so the fallback is built lazily.
			return IsSuccess switch
			{
				false => function(),
				_ => this,
			};
		}

		public PritenoResult<TValue> FailOrElse(
			Func<PritenoResult<TValue>> function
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
