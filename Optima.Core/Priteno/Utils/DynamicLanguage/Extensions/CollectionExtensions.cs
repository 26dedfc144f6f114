/*
 * Supplies a ForEach extension that runs an action on each element of any sequence, in enumeration
 * order.
 */
using System;
using System.Collections.Generic;

namespace Priteno.Utils.DynamicLanguage.Extensions
{
    internal static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            foreach (var item in enumerable)
            {
                action(item);
            }
        }
    }
}
