/*
 * Lets a sequence of results be merged with extension syntax, and each method forwards to the
 * matching static merge on OptimaResult or OptimaResult<T>.
 */
using System.Collections.Generic;

// ReSharper disable InconsistentNaming
#nullable enable
namespace Optima.Results {
public static class OptimaResultExtensions {
    public static OptimaResult MergeAnyOk(this IEnumerable<OptimaResult> optimaResults) => OptimaResult.MergeAnyOk(optimaResults);

    /// <summary>
    /// The extra value argument is passed first to the generic merge.
    /// </summary>
    public static OptimaResult<T> MergeAnyOk<T>(this IEnumerable<OptimaResult<T>> optimaResults, T value) => OptimaResult<T>.MergeAnyOk(value, optimaResults);

    public static OptimaResult MergeAllOk(this IEnumerable<OptimaResult> optimaResults) => OptimaResult.MergeAllOk(optimaResults);

    public static OptimaResult<T> MergeAllOk<T>(this IEnumerable<OptimaResult<T>> optimaResults, T value) => OptimaResult<T>.MergeAllOk(value, optimaResults);
}
}
