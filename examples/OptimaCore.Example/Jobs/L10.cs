using System;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.Services;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L10 accounting office: refreshes the office's attributes of the company for the sample's month
    /// (the office database's id comes from the configuration database, CDN.Konfig 261), then shows the
    /// attribute buffer and the e-declarations exchange folder of the company.
    /// </summary>
    public static class L10
    {
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L10 samples/L10.json");
            }

            var sample = Samples.Load(services, args[0]);
            int year = (int)sample["year"], month = (int)sample["month"];
            using (var scope = services.CreateScope())
            {
                await scope.ServiceProvider.GetRequiredService<IAccountingOfficeService>().RefreshAttributes(year, month);
            }

            var application = services.GetRequiredService<IOptimaApplication>();
            string refreshed;
            using (var connection = services.GetRequiredService<HostDatabase>().OpenConnection())
            {
                refreshed = await connection.QueryFirstOrDefaultAsync<string>(
                    "SELECT 'office database ' || AtB_BRBazId || ', refreshed ' || AtB_Odswiezono || ' by operator ' || AtB_OpeId FROM AtrBufor WHERE AtB_BazId = @company AND AtB_Rok = @year AND AtB_Miesiac = @month",
                    new { company = application.GetCompanyDatabaseId(), year, month });
                Console.WriteLine($"Attributes of company {application.GetCompanyDatabaseName()} for {year}.{month:00}: {refreshed ?? "not refreshed"}");
            }

            var paths = services.GetRequiredService<IPathProvider>();
            Console.WriteLine($"Exchange folder: {paths.GetBaseExchangeDirectory()}{paths.GetSafeCompanyFolderName()}");
            return refreshed == null ? 1 : 0;
        }
    }
}
