/*
 * Builds operation results that hold a success flag and messages, and they can only be made
 * through Ok and Fail. Merge combines finished results, decides success with a predicate and keeps
 * all of their messages. RunResultChain and its wrappers call handlers in order, collect their
 * messages and may stop early with a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Optima.Results.Abstraction;
using Optima.Results.Messages.Abstraction;
using Optima.Results.JsonConverters.OptimaResults;

// ReSharper disable InconsistentNaming
#nullable enable
namespace Optima.Results {
/// <summary>
/// Класс который хранит информацию о результате операции
/// </summary>
[PublicAPI]
[JsonConverter(typeof(OptimaResultJsonConverterFactory))]
public sealed class OptimaResult: OptimaResultBase {
    // Защита от прямого вызова через new, можно создавать только методами Ok и Fail
    private OptimaResult(bool isSuccess) : base(isSuccess) { }

    public static OptimaResult Ok(params IOptimaResultMessage[] messages) {
        var result = new OptimaResult(true);
        result.AddMessages(messages);
        return result;
    }

    public static OptimaResult Fail(params IOptimaResultMessage[] messages) {
        var result = new OptimaResult(false);
        result.AddMessages(messages);
        return result;
    }

    /// <summary>
    /// The source is materialized once so the predicate and the message collection see the same
    /// items. Example: MergeAllOk over [Ok, Fail] gets false from the predicate and returns a Fail
    /// carrying both results' messages. Over an empty list All is true, so MergeAllOk returns Ok,
    /// while MergeAnyOk returns Fail.
    /// </summary>
    public static OptimaResult Merge(IEnumerable<IOptimaResult> results, [InstantHandle] Func<IEnumerable<IOptimaResult>, bool> predicate) {
        var list = results.ToList();
        return predicate(list) ? Ok().With(list.SelectMany(x => x.Messages)) : Fail().With(list.SelectMany(x => x.Messages));
    }

    public static OptimaResult MergeAsOk(IEnumerable<IOptimaResult> results) => Merge(results, r => true);
    public static OptimaResult MergeAsFail(IEnumerable<IOptimaResult> results) => Merge(results, r => false);
    public static OptimaResult MergeAllOk(IEnumerable<IOptimaResult> results) => Merge(results, optimaResult => optimaResult.All(r => r.IsSuccess));
    public static OptimaResult MergeAnyOk(IEnumerable<IOptimaResult> results) => Merge(results, optimaResult => optimaResult.Any(r => r.IsSuccess));

    /// <summary>
    /// Messages gather in result as handlers run in order. The first handler whose result matches
    /// stopPredicate ends the chain with a Fail holding the earlier messages plus its own, and
    /// later handlers are never called. With no handlers an Ok is returned.
    /// </summary>
    public static OptimaResult RunResultChain(Func<OptimaResult, bool> stopPredicate, [InstantHandle] params Func<OptimaResult>[] handlers) {
        var result = Ok();

        foreach (var handler in handlers) {
            var rs = handler();
            if (stopPredicate(rs)) {
                return Fail().With(result.Messages).With(rs.Messages);
            }

            result.AddMessages(rs.Messages);
        }

        return result;
    }

    /// <summary>
    /// Each handler is awaited before the predicate is checked, so handlers run one after another,
    /// not concurrently.
    /// </summary>
    public static async Task<OptimaResult> RunResultChain(Func<OptimaResult, bool> stopPredicate, [InstantHandle] params Func<Task<OptimaResult>>[] handlers) {
        var result = Ok();

        foreach (var handler in handlers) {
            var rs = await handler();
            if (stopPredicate(rs)) {
                return Fail().With(result.Messages).With(rs.Messages);
            }
            result.AddMessages(rs.Messages);
        }

        return result;
    }

    public static OptimaResult RunUntilFail([InstantHandle] params Func<OptimaResult>[] handlers) => RunResultChain(result => result.IsFail, handlers);

    public static async Task<OptimaResult> RunUntilFail([InstantHandle] params Func<Task<OptimaResult>>[] handlers) => await RunResultChain(result => result.IsFail, handlers);

    /// <summary>
    /// The stop predicate is always false, so every handler runs and the result is Ok even when
    /// some handler failed. Failures then show only in the messages.
    /// </summary>
    public static OptimaResult RunAll([InstantHandle] params Func<OptimaResult>[] handlers) => RunResultChain(r => false, handlers);

    public static async Task<OptimaResult> RunAll([InstantHandle] params Func<Task<OptimaResult>>[] handlers) => await RunResultChain(r => false, handlers);

    public OptimaResult OkOr(OptimaResult other) => IsSuccess ? this : other;
    public OptimaResult FailOr(OptimaResult other) => IsFail    ? this : other;

    /// <summary>
    /// The function is invoked only when this result is not successful.
    /// </summary>
    public OptimaResult OkOrElse([InstantHandle] Func<OptimaResult> function) => IsSuccess ? this : function();

    public OptimaResult FailOrElse([InstantHandle] Func<OptimaResult> function) => IsFail ? this : function();
}
}
