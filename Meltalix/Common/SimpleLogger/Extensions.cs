/*
 * Replaces double and single quotes with underscores and then trims surrounding whitespace, so "
 * 'a' " becomes "_a_" before use as a folder name.
 */
using System;

namespace Common.SimpleLogger
{
    public static class Extensions
    {
        public static string ClearPath(this string path)
        {
            var badSymbols = new[] { "\"", "'" };
            var ret_val = path;

            foreach (var symbol in badSymbols) 
            { 
                ret_val = ret_val.Replace(symbol, "_");
            }

            return ret_val.Trim();
        }
    }
}
