using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Abstractions.Services;
using Optima.Printing.Cascade.Parameters;
using Optima.Printing.Enums;
using Optima.Printing.Parameters;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L11 printouts: prints the sample's printout definition (kept in CDN.Wydruki; a cascade printout
    /// prints its sub-printouts for each row of its data query that meets their conditions, into one PDF)
    /// with the sample's filter, sorting and variables, to the PDF file given.
    /// </summary>
    public static class L11
    {
        /// <summary>
        /// Exit codes: 2 on a wrong argument count, the result's own code when the printout fails,
        /// otherwise 0.
        /// </summary>
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 2)
            {
                return Output.Usage("L11 samples/L11.json OUTPUT.pdf");
            }

            var sample = Samples.Load(services, args[0]);
            var definition = new PrintoutDefinitionInfo(PrintoutDefinitionType.User, (int)sample["printout"]);
            PrintoutEngineType engine;
            // Keys are the upper-cased names while each variable keeps its own name, so two names
            // differing only in case make ToDictionary throw. Every value goes in as Text.
            var variables = ((Newtonsoft.Json.Linq.JObject)sample["variables"]).Properties()
                .ToDictionary(p => p.Name.ToUpperInvariant(), p => new DynamicVariable(p.Name, ((Newtonsoft.Json.Linq.JValue)p.Value).Value, DynamicVariableValueType.Text));
            using (var scope = services.CreateScope())
            {
                // The engine type decides which parameter class is built, so it must be known
                // before the printout is created.
                engine = await scope.ServiceProvider.GetRequiredService<IPrintoutDataLoader>().GetPrintoutEngineType(definition);
                IPrintoutParameters parameters = engine == PrintoutEngineType.Cascade
                    ? new CascadePrintoutParameters(null, definition, variables)
                    : (IPrintoutParameters)new SPrintPrintoutParameters(null, definition, null, variables);
                using (var printout = await scope.ServiceProvider.GetRequiredService<IGeneralPrintoutFactory>().CreatePrintout(parameters))
                {
                    printout.SetFilter((string)sample["filter"]);
                    printout.SetSorting((string)sample["sorting"]);
                    var result = await printout.CreateStreamAsync(PrintoutFileFormat.Pdf);
                    if (result.IsFail)
                    {
                        return Output.Print(result);
                    }

                    // File.Create overwrites an existing file, and the stream is copied from its
                    // current position.
                    using (var file = File.Create(args[1]))
                    {
                        result.Value.CopyTo(file);
                    }
                }
            }

            // The file is reopened only to count its pages, after the writing stream has been
            // closed.
            using (var pdf = PdfReader.Open(args[1], PdfDocumentOpenMode.Import))
            {
                Console.WriteLine($"OK: {engine} printout {definition.Id} printed to {args[1]}, {pdf.PageCount} page(s)");
            }

            return 0;
        }
    }
}
