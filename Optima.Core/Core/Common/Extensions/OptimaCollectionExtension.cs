/*
 * Adds an Exists check to IOptimaCollection that enumerates items and stops at the first match.
 */
using System;

using Optima.Core.Abstractions;

namespace Optima.Core.Common.Extensions
{
    public static class OptimaCollectionExtension
    {
        public static bool Exists<T>(this IOptimaCollection<T> collection, Func<T, bool> predicate)
        {
            foreach (T item in collection)
            {
                // Returns on the first match, so later items are never read; an empty collection
                // gives false.
                if (predicate(item))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
