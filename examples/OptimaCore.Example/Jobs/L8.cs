/*
 * Builds one fixed asset from the sample, then asks the fixed-assets service for its depreciation
 * plan and for one month's depreciation document, printing each result. The asset is created and
 * saved in a host session first, and only its ID is passed to the service calls, which run in
 * their own DI scope. The document is generated only when printing the plan returned zero, so a
 * failed plan ends the job with that nonzero code.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CDNSrtb;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.FixedAssets;
using Optima.Core.FixedAssets.Depreciation;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L8 fixed-asset depreciation: the host keeps the sample's asset (its values, method, rate and rate
    /// history: the asset's own properties, the only list among them its rate history), its documents go into the stand-in database (CDN.TrwaleHist); the job makes the asset's
    /// depreciation plan for the sample's months and the depreciation document of the sample's month.
    /// </summary>
    public static class L8
    {
        public static Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Task.FromResult(Output.Usage("L8 samples/L8.json"));
            }

            var sample = Samples.Load(services, args[0]);
            int id;
            using (var session = services.GetRequiredService<IOptimaApplication>().CreateSession())
            {
                var asset = session.CreateObject<SrodekTrwaly>();
                // Each property of the sample's asset is matched by name to a property of the
                // asset type.
                foreach (var value in ((JObject)sample["asset"]).Properties())
                {
                    var property = typeof(SrodekTrwaly).GetProperty(value.Name);
                    if (property.CanWrite)
                    {
                        property.SetValue(asset, value.Value.ToObject(property.PropertyType));
                    }
                    else
                    {
                        // A property without a setter is taken to be the rate history: its JSON
                        // must be an array of history records, which are appended to the asset's
                        // existing list.
                        asset.ZapisyHist.AddRange(value.Value.ToObject<SrodekTrwalyZapisHist[]>());
                    }
                }

                session.Save();
                // The ID is read after Save, so the service calls below can find the stored asset
                // by it.
                id = asset.ID;
            }

            var parameters = sample["parameters"].ToObject<DepreciationAdditionalParameters>();
            var range = new YearMonthRange(YearMonth((string)sample["from"]), YearMonth((string)sample["to"]));
            using (var scope = services.CreateScope())
            {
                var assets = scope.ServiceProvider.GetRequiredService<IFixedAssetsService>();
                var plan = assets.GenerateDepreciationPlan(id, range, parameters);
                var exit = Output.Print(plan, plan.IsSuccess ? plan.Value.Elements.Select(e => $"{e.Year}.{e.Month:00}: {e.WriteOffsPlan:0.00} (net {e.NetPlanEndMonth:0.00})") : null);
                if (exit != 0)
                {
                    return Task.FromResult(exit);
                }

                var document = assets.GenerateDepreciationDocument(id, YearMonth((string)sample["document"]), parameters);
                // The summary line is built only on success; otherwise the result alone is printed
                // and its exit code returned.
                return Task.FromResult(Output.Print(document, document.IsSuccess ? $"Document {document.Value.DataOpe:yyyy-MM-dd}: write-off {document.Value.KwotaAm:0.00} (balance sheet {document.Value.KwotaUm:0.00})" : null));
            }
        }

        /// <summary>
        /// Reads the year from characters 0–3 and the month from characters 5–6, skipping the
        /// separator at index 4; anything after index 6 is ignored.
        /// </summary>
        private static YearMonth YearMonth(string text) => new YearMonth(int.Parse(text.Substring(0, 4)), int.Parse(text.Substring(5, 2)));
    }
}
