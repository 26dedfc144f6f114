/*
 * Adds a ForEach extension to ICollection<T> that runs an action on each item in enumeration
 * order.
 */
using System;
using System.Collections.Generic;

namespace Optima.Printing.Extensions
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this ICollection<T> collection, Action<T> action)
        {
            foreach (var item in collection)
            {
                action(item);
            }
        }
    }
}
