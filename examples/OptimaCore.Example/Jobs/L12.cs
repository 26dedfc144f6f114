using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L12 dynamic language: computes the sample's texts (parameter macros and {expressions}) with its
    /// variables, and its conditions; SQL in them runs on the stand-in database.
    /// </summary>
    public static class L12
    {
        public static Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Task.FromResult(Output.Usage("L12 samples/L12.json"));
            }

            var sample = Samples.Load(services, args[0]);
            var factory = services.GetRequiredService<IDynamicLanguageFactory>();
            // Each "type" must name a DynamicVariableValueType member exactly, since Enum.Parse is
            // case-sensitive here. A bad name throws before the try below.
            var variables = ((Newtonsoft.Json.Linq.JObject)sample["variables"]).Properties().ToDictionary(
                p => p.Name.ToUpperInvariant(),
                p => new DynamicVariable(p.Name, ((Newtonsoft.Json.Linq.JValue)p.Value["value"]).Value, (DynamicVariableValueType)Enum.Parse(typeof(DynamicVariableValueType), (string)p.Value["type"])));
            // The first ArgumentException ends the run with 1, and the lines already computed stay
            // printed.
            try
            {
                foreach (var text in sample["texts"].Select(t => (string)t))
                {
                    // A separate manager is built for each text, from that same text.
                    Console.WriteLine($"{text}\n  = {factory.CreateDynamicExpressionManager(text, variables).Compute(text)}");
                }

                foreach (var condition in sample["conditions"].Select(t => (string)t))
                {
                    Console.WriteLine($"{condition}\n  = {factory.CreateDynamicExpression(condition, variables).EvaluateCondition(condition)}");
                }
            }
            catch (ArgumentException error)
            {
                Console.WriteLine("FAILED: " + error.Message);
                return Task.FromResult(1);
            }

            return Task.FromResult(0);
        }
    }
}
