using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using CDNLib;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions.Progress;
using Optima.Results;
using Optima.Results.Messages.Abstraction;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L14 results, logs and progress: reads the sample's results from their JSON, replays its progress
    /// events through the host's progress callback, flattens them into logs, merges the lot into one
    /// result (its value the sum of the values; successful only when all are) and writes it as JSON.
    /// </summary>
    public static class L14
    {
        /// <summary>
        /// Camel case applies both to reading the sample's results and to writing the merged one.
        /// Relaxed escaping keeps non-ASCII text unescaped.
        /// </summary>
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase, WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Task.FromResult(Output.Usage("L14 samples/L14.json"));
            }

            var sample = Samples.Load(services, args[0]);
            // Each result is turned back into JSON text so that System.Text.Json can read it with
            // these options.
            var results = sample["results"].Select(r => JsonSerializer.Deserialize<OptimaResult<decimal>>(r.ToString(), Json)).ToList();

            using (var scope = services.CreateScope())
            {
                var progress = scope.ServiceProvider.GetRequiredService<IComProgress>();
                var events = progress;
                foreach (var step in sample["progress"])
                {
                    var text = (string)step["text"];
                    switch ((string)step["event"])
                    {
                        case "WillAction": events.WillAction(text); break;
                        case "ActionCompleted": events.ActionCompleted(text); break;
                        case "ActionFailed": events.ActionFailed(text); break;
                        // Any other event name must be a ProgressMessageFlagsEnum member, or
                        // Enum.Parse throws.
                        default: events.SendMessage((ProgressMessageFlagsEnum)Enum.Parse(typeof(ProgressMessageFlagsEnum), (string)step["event"]), text); break;
                    }
                }

                var logs = progress.FlattenIntoOptimaLogs();
                Console.WriteLine($"Progress logs: {logs.Information.Count} information, {logs.Warnings.Count} warnings, {logs.Errors.Count} errors");
                // Without errors the log result is Ok(0), so it adds nothing to the sum.
                // Information and warnings go in as messages either way.
                var logResult = logs.Errors.Any() ? OptimaResult<decimal>.Fail(logs.Errors.ToArray()) : OptimaResult<decimal>.Ok(0m);
                logResult.AddMessages(logs.Information.Concat<IOptimaResultMessage>(logs.Warnings));
                results.Add(logResult);
            }

            // Only successful values are summed: 10 and 5 succeeding alongside a failed 7 give 15.
            var merged = results.MergeAllOk(results.Where(r => r.IsSuccess).Sum(r => r.Value));
            var exit = Output.Print(merged, merged.IsSuccess ? (object)merged.Value : null);
            Console.WriteLine(JsonSerializer.Serialize(merged, Json));
            return Task.FromResult(exit);
        }
    }
}
