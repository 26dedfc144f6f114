/*
 * Helpers that store one value under several dictionary keys in a single call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Optima.Common.Interfaces;
using Optima.Core.Abstractions;

namespace Optima.Core.Common.Extensions
{
    public static class DictionaryExtensions
    {
       
        public static void AddRange<TKey,TValue>(this Dictionary<TKey, TValue> dictionary, TValue value, params TKey[] keys)
        {
            foreach(var key in keys)
            {
                // Uses the indexer rather than Add, so a key already present or repeated in keys
                // is overwritten instead of throwing; an empty keys array changes nothing.
                dictionary[key] = value;
            }

        }

        /// <summary>
        /// Same behaviour for dictionaries of async delegates; every listed key ends up pointing at
        /// the one delegate.
        /// </summary>
        public static void AddRange<TKey,TParam,TResult>(this Dictionary<TKey, Func<TParam, Task<TResult>>> dictionary, Func<TParam, Task<TResult>> value, params TKey[] keys)
        {
            foreach(var key in keys)
            {
                dictionary[key] = value;
            }
        }

    }
}
