using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Optima.Results.Abstraction;

namespace OptimaCore.Example
{
    /// <summary>Prints what a job returns; the exit code is 0 on success, 1 on a failed result, 2 on bad usage.</summary>
    public static class Output
    {
        /// <summary>
        /// Usage goes to standard error and always yields 2.
        /// </summary>
        public static int Usage(string usage)
        {
            Console.Error.WriteLine("Usage: mono OptimaCore.Example.exe " + usage);
            return 2;
        }

        public static int Print(IOptimaResult result, object value = null)
        {
            Console.WriteLine(result.IsSuccess ? "OK" : "FAILED");
            foreach (var message in result.Messages)
            {
                // The type name without "Dto" marks the message's kind, so WarningDto prints as
                // [Warning].
                Console.WriteLine($"  [{message.GetType().Name.Replace("Dto", "")}] {message.Message}");
            }

            Value(value);
            return result.IsSuccess ? 0 : 1;
        }

        public static int Print(IResult result, object value = null)
        {
            Console.WriteLine(result.IsSuccess ? "OK" : "FAILED");
            foreach (var error in result.Errors)
            {
                Console.WriteLine("  [Error] " + error.Message);
            }

            Value(value);
            return result.IsSuccess ? 0 : 1;
        }

        public static void Value(object value)
        {
            if (value != null)
            {
                // Strings print as they are and other values as indented JSON. Null prints
                // nothing.
                Console.WriteLine(value as string ?? JsonConvert.SerializeObject(value, Formatting.Indented));
            }
        }
    }
}
