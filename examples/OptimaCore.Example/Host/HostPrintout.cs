// The host's stand-in: a printout of the stand-in sPrint engine. Its definition is text (code page
// 1250): "TITLE text" and "PARAM NAME=value" lines, then the SQL query. The query runs on the
// stand-in database with the application's filter and sorting and the values (@NAME) of the printout's
// dynamic variables and parameters,
// and its rows are laid out one a line on PDF pages.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Optima.Printing.DevicePrinting;
using Optima.Printing.Enums;
using Optima.Printing.Printouts;
using Optima.Printing.sPrint.Base;
using Optima.Printing.sPrint.Base.Document;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Results;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.Services;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace OptimaCore.Example.Host
{
    public class HostPrintout : SPrintPrintout, ISPrintDataProvider
    {
        private readonly HostDatabase database;
        private readonly string[] lines;

        public HostPrintout(SPrintPrintoutParameters parameters, PrintoutData printoutData, IDynamicLanguageFactory dynamicLanguageFactory, ILogger<SPrintPrintout> logger, HostDatabase database)
            : base(parameters, printoutData, dynamicLanguageFactory, logger)
        {
            this.database = database;
            // Splitting on both "\r\n" and "\n" makes definitions with either line ending parse
            // the same; a null definition gives a single empty line.
            lines = Encoding.GetEncoding(1250).GetString(printoutData?.PrintoutDefinitionBytes ?? new byte[0]).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        public override IReadOnlyCollection<PrintoutFileFormat> PossibleOutputFileTypes { get; } = new[] { PrintoutFileFormat.Pdf };

        /// <summary>
        /// The name after "PARAM " is trimmed, the value after the first '=' is kept as written,
        /// and a line without '=' gets an empty value: "PARAM N=5" gives N with "5".
        /// </summary>
        public Task<IEnumerable<SPrintDocumentParameter>> GetParameters() => Task.FromResult(lines
            .Where(line => line.StartsWith("PARAM ", StringComparison.Ordinal))
            .Select(line => line.Substring(6).Split(new[] { '=' }, 2))
            .Select(pair => SPrintDocumentParameter.FromString(pair[0].Trim(), pair.Length > 1 ? pair[1] : "")));

        /// <summary>
        /// Every line that is neither PARAM nor TITLE, blank lines included, belongs to the query.
        /// </summary>
        public Task<string> GetSqlQuery() => Task.FromResult(string.Join("\n", lines.Where(line => !line.StartsWith("PARAM ", StringComparison.Ordinal) && !line.StartsWith("TITLE ", StringComparison.Ordinal))).Trim());

        protected override ISPrintDataProvider CreateDataProvider() => this;

        protected override Task<Result<Stream>> CreateStreamAsyncCore(PrintoutFileFormat printoutFileType, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default)
        {
            // Only the first TITLE line counts.
            var title = lines.FirstOrDefault(line => line.StartsWith("TITLE ", StringComparison.Ordinal))?.Substring(6) ?? "Wydruk " + PrintoutData.Id;
            var parameters = MapDynamicParametersToDocumentParameters(dynamicParameters, null);
            var text = new List<string> { title, string.Join(", ", parameters.Select(p => p.ParameterName + " = " + p.ValueToString())) };
            using (var connection = database.OpenConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = GetPrintoutQuery();
                // Dynamic variables go in first and document parameters overwrite them; names are
                // compared ignoring case.
                var values = DynamicVariables?.ToDictionary(v => v.Key, v => v.Value.Value, StringComparer.OrdinalIgnoreCase) ?? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (var parameter in parameters)
                {
                    values[parameter.ParameterName] = parameter.ParameterValue;
                }

                foreach (var value in values)
                {
                    var sqlParameter = command.CreateParameter();
                    sqlParameter.ParameterName = "@" + value.Key;
                    // ADO.NET sends SQL NULL only for DBNull.Value, not for a null Value.
                    sqlParameter.Value = value.Value ?? DBNull.Value;
                    command.Parameters.Add(sqlParameter);
                }

                using (var reader = command.ExecuteReader())
                {
                    text.Add(string.Join(" | ", Enumerable.Range(0, reader.FieldCount).Select(reader.GetName)));
                    while (reader.Read())
                    {
                        text.Add(string.Join(" | ", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
                    }
                }
            }

            return Task.FromResult(Result.Ok<Stream>(Pdf(text)));
        }

        protected override async Task<Result> ExportToFileAsyncCore(PrintoutFileFormat printoutFileType, string outputFile, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default)
        {
            var stream = await CreateStreamAsyncCore(printoutFileType, dynamicParameters, cancellationToken);
            using (var file = File.Create(outputFile))
            {
                stream.Value.CopyTo(file);
            }

            return Result.Ok();
        }

        protected override Task<Result> PrintToDeviceAsyncCore(DevicePrintingSettings settings, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default) =>
            Task.FromResult(Result.Fail("Brak drukarki: drukuj do pliku PDF."));

        private static Stream Pdf(IList<string> text)
        {
            // The font resolver is process-wide, so one that is already set is left in place.
            GlobalFontSettings.FontResolver = GlobalFontSettings.FontResolver ?? new HostFontResolver();
            var stream = new MemoryStream();
            using (var document = new PdfDocument())
            {
                // Uncompressed: PDFsharp's deflated streams fail their checksum under Mono.
                document.Options.NoCompression = true;
                var font = new XFont("DejaVu Sans", 9);
                const int perPage = 60;
                // The text always holds at least the title and parameter lines, so the document
                // always has at least one page.
                for (var start = 0; start < text.Count; start += perPage)
                {
                    var page = document.AddPage();
                    using (var graphics = XGraphics.FromPdfPage(page))
                    {
                        var y = 40.0;
                        foreach (var line in text.Skip(start).Take(perPage))
                        {
                            graphics.DrawString(line, font, XBrushes.Black, 40, y);
                            y += 12;
                        }
                    }
                }

                // false leaves the memory stream open for the caller.
                document.Save(stream, false);
            }

            // The caller reads from the start and owns the stream.
            stream.Position = 0;
            return stream;
        }
    }
}
