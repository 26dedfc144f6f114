/*
 * Adds a ForEach extension invoking an action on each element, in the sequence's own enumeration
 * order.
 */
using System;
using System.Collections.Generic;

namespace CollectionHelpers
{
    internal static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action.Invoke(item);
            }
        }
    }
}
