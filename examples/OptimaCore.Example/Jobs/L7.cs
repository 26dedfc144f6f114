using System;
using System.Linq;
using System.Threading.Tasks;
using CDNWypb;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.HrPayroll.Payrolls;
using Optima.Results;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L7 payroll month: opens the month's payroll (of the default payroll definition), calculates the
    /// pay of each employee employed in the month and closes it. The employees, their contracts and the
    /// definitions come from the sample's tables; the host holds them as objects too (ids 1..n).
    /// </summary>
    public static class L7
    {
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L7 samples/L7.json");
            }

            var sample = Samples.Load(services, args[0]);
            var application = services.GetRequiredService<IOptimaApplication>();
            using (var session = application.CreateSession())
            {
                var employees = sample["tables"]["PracIdx"].Max(r => (int?)r["PRI_PraId"]) ?? 0;
                var definitions = sample["tables"]["DokDefinicje"].Max(r => (int?)r["DDF_DdfId"]) ?? 0;
                Enumerable.Range(0, employees).ToList().ForEach(_ => session.CreateObject<CDNPrac.Pracownik>());
                Enumerable.Range(0, definitions).ToList().ForEach(_ => session.CreateObject<CDNHeal.DefinicjaDokumentu>());
                session.Save();
            }

            var month = new YearMonth((int)sample["year"], (int)sample["month"]);
            OptimaResult result;
            using (var scope = services.CreateScope())
            {
                result = await scope.ServiceProvider.GetRequiredService<IPayrollService>().Calculation.Calculate(month);
            }

            var payroll = HostStore.All(application.Login.Firm, "CDNWyplaty.ListyPlac").Cast<ListaPlac>()
                .FirstOrDefault(l => l.MiesiacDeklaracji.Rok == month.Year && l.MiesiacDeklaracji.Miesiac == month.Month);
            return Output.Print(result, payroll == null ? null : new
            {
                Payroll = payroll.ID, Date = payroll.DataDok.ToString("yyyy-MM-dd"), Period = $"{payroll.Okres.Od:yyyy-MM-dd} - {payroll.Okres.Do:yyyy-MM-dd}",
                Closed = payroll.Zamknieta.Year > 1900, Employees = payroll.Wyplaty.Select(w => w.PracownikId),
            });
        }
    }
}
