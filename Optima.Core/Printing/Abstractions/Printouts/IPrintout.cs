/*
 * Contract for a disposable printout that renders to a stream, a file or a printing device, each
 * returning a Result. Callers can read MissingParameters, supply values through
 * ProvideMissingParameters, and set a filter and sorting before asking for output.
 */
using Optima.Printing.DevicePrinting;
using Optima.Printing.Enums;
using Optima.Results;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Printing.Abstractions.Printouts
{
    public interface IPrintout : IDisposable
    {
        /// <summary>
        /// Formats that CreateStreamAsync and ExportToFileAsync accept; PrintoutBase throws
        /// InvalidOperationException for any other.
        /// </summary>
        IReadOnlyCollection<PrintoutFileFormat> PossibleOutputFileTypes { get; }

        IDictionary<string, DynamicParameter> MissingParameters { get; }

        Task<Result<Stream>> CreateStreamAsync(PrintoutFileFormat printoutFileType,CancellationToken cancellationToken = default(CancellationToken));

        Task<Result> ExportToFileAsync(PrintoutFileFormat printoutFileType, string outputFile, CancellationToken cancellationToken = default(CancellationToken));

        Task<Result> PrintToDeviceAsync(DevicePrintingSettings settings, CancellationToken cancellationToken = default(CancellationToken));

        void ProvideMissingParameters(IDictionary<string, DynamicParameter> providedParameters);

        void SetFilter(string filter, bool overwriteDefinitionFilter = false);

        void SetSorting(string sorting, bool overwriteDefinitionSorting = false);
    }
}
