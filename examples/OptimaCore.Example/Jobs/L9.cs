using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CDNTwrb1;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.Trade;
using Optima.Core.Trade.Exceptions;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L9 product code and EAN: gives each of the sample's products its automatic code (the next free
    /// EAN of the configured type and range, or the next number of its series) and, as the host does on
    /// saving, stores the product and its EAN in the stand-in database, so the next product gets the next one.
    /// </summary>
    public static class L9
    {
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L9 samples/L9.json");
            }

            var sample = Samples.Load(services, args[0]);
            var database = services.GetRequiredService<HostDatabase>();
            using (var scope = services.CreateScope())
            using (var session = services.GetRequiredService<IOptimaApplication>().CreateSession())
            {
                var products = scope.ServiceProvider.GetRequiredService<IProductService>();
                foreach (var item in sample["products"])
                {
                    var product = session.CreateObject<ITowar>();
                    product.EAN = (string)item["EAN"] ?? "";
                    product.AutoKodSeria = (string)item["AutoKodSeria"] ?? "";
                    try
                    {
                        await products.SetProductAutoCode(product);
                    }
                    catch (Exception error) when (error is EanOutOfBoundsException || error is EanConfigurationException || error is InvalidOperationException)
                    {
                        Console.WriteLine($"FAILED {item["Nazwa"]}: {error.Message}");
                        return 1;
                    }

                    var code = string.IsNullOrEmpty(product.Kod) ? product.AutoKodSeria + product.AutoKodWartoscKodSkrot : product.Kod;
                    var id = database.Insert("Towary", new Dictionary<string, object>
                    {
                        ["Twr_Kod"] = code, ["Twr_Nazwa"] = (string)item["Nazwa"], ["Twr_EAN"] = product.EAN,
                        ["Twr_AutoKodSeria"] = product.AutoKodSeria, ["Twr_AutoKodNumer"] = product.AutoKodNumer,
                    });
                    if (!string.IsNullOrEmpty(product.EAN))
                    {
                        database.Insert("TwrEan", new Dictionary<string, object> { ["TwE_TwrId"] = id, ["TwE_EAN"] = product.EAN });
                    }

                    Console.WriteLine($"{item["Nazwa"]}: code {code}, EAN {product.EAN}, series number {product.AutoKodNumer}");
                }
            }

            return 0;
        }
    }
}
