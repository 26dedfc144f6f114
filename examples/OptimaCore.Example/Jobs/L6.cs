using System;
using System.Linq;
using System.Threading.Tasks;
using CDNDeklaracje;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Common;
using Optima.Core.DeclarationsService;
using Optima.Core.DeclarationsService.Models.DeclarationObject;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L6 PIT-11: for each of the sample's employees, the year's payouts (payrolls, payouts and their
    /// elements in the stand-in database) are built into the PIT-11 input, calculated by the remote
    /// calculation's stand-in and saved as the declaration (CDN.DeklNag with its CDN.DeklElem rows).
    /// </summary>
    public static class L6
    {
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L6 samples/L6.json");
            }

            var sample = Samples.Load(services, args[0]);
            var exit = 0;
            foreach (var employee in sample["employees"].Select(e => (int)e))
            {
                using (var scope = services.CreateScope())
                {
                    var header = new DeclarationHeader { Type = TypDeklarEnum.CitPd7aInd, Version = (int)sample["version"], YearMonth = new YearMonth((int)sample["year"], 12), EmployeeId = employee };
                    var result = await scope.ServiceProvider.GetRequiredService<IDeclarationsDataFlowManager>().Calculate(header);
                    Console.Write($"PIT-11 {sample["year"]} of employee {employee}: ");
                    exit = Math.Max(exit, Output.Print(result));
                }
            }

            using (var connection = services.GetRequiredService<HostDatabase>().OpenConnection())
            {
                foreach (var saved in connection.Query("SELECT DkN_DkNID, DkN_PraID, DkE_WartoscTekst FROM DeklNag JOIN DeklElem ON DkE_DkNID = DkN_DkNID WHERE DkN_TypDeklar = 5 AND DkE_Numer = 1"))
                {
                    Console.WriteLine($"Saved declaration {saved.DkN_DkNID} of employee {saved.DkN_PraID}: {saved.DkE_WartoscTekst}");
                }
            }

            return exit;
        }
    }
}
