using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CDNDeklaracje;
using CDNPrac;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Delete;
using Optima.Core.Declarations.Dra.Subservices;
using Optima.Results;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L5 declarations: the host keeps the sample's employees and their DRA declarations of the month
    /// (as objects, and as rows of CDN.DeklNag); the job calculates the sample's company declarations,
    /// prepares the month's DRA declarations to be sent (calculated, locked, filled; a locked one
    /// fails), sends the sample's "edeclaration"-th DRA declaration as an e-declaration and deletes
    /// the sample's "delete"-th DRA declaration.
    /// </summary>
    public static class L5
    {
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L5 samples/L5.json");
            }

            var sample = Samples.Load(services, args[0]);
            var database = services.GetRequiredService<HostDatabase>();
            int year = (int)sample["year"], month = (int)sample["month"];
            var ids = new List<int>();
            using (var session = services.GetRequiredService<IOptimaApplication>().CreateSession())
            {
                // ToList runs the lambda at once, so every object exists before Save. A lazy
                // Select would create them only in the loop after Save.
                var declarations = sample["dra"].Select(employee =>
                {
                    var owner = session.CreateObject<Pracownik>();
                    // The history row gives the new employee the sample's first and last name.
                    owner.Historie.Add(new Historia { DataOd = new DateTime(2000, 1, 1), Imie1 = (string)employee["Imie1"], Nazwisko = (string)employee["Nazwisko"] });
                    var declaration = session.CreateCollection<IDeklaracja2>().AddNew();
                    declaration.TypDeklar = (TypDeklarEnum)120;
                    declaration.Rok = year;
                    declaration.Miesiac = month;
                    declaration.Pracownik = owner;
                    // A missing "Zablokowana" means 0. A locked declaration makes its preparation
                    // fail.
                    declaration.Zablokowana = (int?)employee["Zablokowana"] ?? 0;
                    return declaration;
                }).ToList();
                session.Save();
                foreach (var declaration in declarations)
                {
                    // IDs are read only after Save. Each DeklNag row reuses its declaration's ID,
                    // so both views match.
                    ids.Add(declaration.ID);
                    // DkN_RokMiesiac is year * 100 + month, with the month in the last two digits,
                    // so values sort by year and then by month.
                    database.Insert("DeklNag", new Dictionary<string, object>
                    {
                        ["DkN_DkNID"] = declaration.ID, ["DkN_PraID"] = declaration.Pracownik.ID, ["DkN_TypDeklar"] = 120, ["DkN_RokMiesiac"] = year * 100 + month,
                        ["DkN_Zablokowana"] = declaration.Zablokowana,
                    });
                }
            }

            var results = new List<OptimaResult>();
            using (var scope = services.CreateScope())
            {
                var calculator = scope.ServiceProvider.GetRequiredService<IDeclarationCalculator>();
                foreach (var name in sample["calculate"].Select(n => (string)n))
                {
                    // The calculator type is the sample's name prefixed with "I". An unknown name
                    // throws TypeLoadException.
                    var type = typeof(IDeclarationCalculator).Assembly.GetType("Optima.Core.Declarations.Calculate.Services.TaxReturns.I" + name, true);
                    var calculate = typeof(IDeclarationCalculator).GetMethod(nameof(IDeclarationCalculator.Calculate)).MakeGenericMethod(type);
                    // The arguments follow Calculate's order: year, month, then true.
                    results.Add(await (Task<OptimaResult>)calculate.Invoke(calculator, new object[] { year, month, true }));
                }

                results.Add(await scope.ServiceProvider.GetRequiredService<ISendToZusService>().PrepareDeclarationsToSend(new YearMonth(year, month)));
                if (sample["edeclaration"] != null)
                {
                    // "edeclaration" and "delete" count from 1, so 2 picks the second declaration.
                    // A value of 0 or past the count throws.
                    results.AddRange(await Edeclaration(scope.ServiceProvider, ids[(int)sample["edeclaration"] - 1]));
                }

                var delete = ids[(int)sample["delete"] - 1];
                var deleted = await scope.ServiceProvider.GetRequiredService<IDeleteDeclarationService>().DeleteDeclaration(delete, CancellationToken.None);
                if (deleted.IsSuccess)
                {
                    // The host row is removed only when the library has deleted the declaration,
                    // so both stay in step.
                    database.Execute("DELETE FROM DeklNag WHERE DkN_DkNID = @p0", delete);
                }

                results.Add(deleted);
            }

            return Output.Print(OptimaResult.MergeAllOk(results));
        }

        /// <summary>
        /// The e-declaration commands, run by the library's e-declaration handler (both internal to the
        /// library, so named here): the declaration's XML is generated, sent (to the stand-in gate) and its
        /// receipt (UPO) received.
        /// </summary>
        private static async Task<List<OptimaResult>> Edeclaration(IServiceProvider services, int id)
        {
            var library = typeof(ISendToZusService).Assembly;
            var operation = services.GetRequiredService(library.GetType("DeclarationOperations.IDeclarationOperation", true));
            DeclarationDocument Command(string name, params object[] arguments) =>
                (DeclarationDocument)ActivatorUtilities.CreateInstance(services, library.GetType("EdeclarationCommands." + name, true), arguments);
            Task<OptimaResult> Run(DeclarationDocument command) =>
                (Task<OptimaResult>)operation.GetType().GetMethod("Execute").Invoke(operation, new object[] { command, id });

            var generate = Command("GenerateXmlCommand");
            var results = new List<OptimaResult> { await Run(generate) };
            // The send command takes the XML produced by the generate command, so generation must
            // run first.
            results.Add(await Run(Command("SendDeclarationCommand", generate.GetType().GetProperty("Xml").GetValue(generate))));
            results.Add(await Run(Command("ReceiveUpoCommand")));
            return results;
        }
    }
}
