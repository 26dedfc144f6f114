/*
 * Reads a printout definition row from CDN.Wydruki through Dapper, on a connection from the
 * configured factory. Rows are selected by definition id and a standard flag. The column aliases
 * map the row onto PrintoutData. Load then copies the request's id and type onto the result and
 * decodes the stored definition into bytes. GetPrintoutEngineType reads only the engine type
 * column.
 */
using Dapper;
using Optima.Base.Abstractions.Database;
using Optima.Printing.Abstractions.Services;
using Optima.Printing.Enums;
using Optima.Printing.Helpers;
using Optima.Printing.Parameters;
using Optima.Printing.Printouts;
using System.Linq;
using System.Threading.Tasks;

namespace Optima.Printing.InternalServices
{
    internal class PrintoutDataLoader : IPrintoutDataLoader
    {
        private readonly IDbConnectionFactory _dbConnectionFactory;
        private readonly IPrintDecompressor _printDecompressor;

        public PrintoutDataLoader(IDbConnectionFactory dbConnectionFactory, IPrintDecompressor printDecompressor)
        {
            _dbConnectionFactory = dbConnectionFactory;
            _printDecompressor = printDecompressor;
        }

        public async Task<PrintoutData> Load(PrintoutDefinitionInfo printoutDefinitionInfo)
        {
            // Standard becomes 1 and every other definition type becomes 0, to match the
            // Wdr_Standardowy column.
            var isStandard = printoutDefinitionInfo.Type == PrintoutDefinitionType.Standard ? 1 : 0;

            // IsNull gives empty strings and zeros for NULL columns, so the mapped properties
            // never receive null. The aliases must match PrintoutData property names for Dapper to
            // fill them.
            const string query = "SELECT" +
                                "\r\nParameters = IsNull(Wdr_Parametry, '')," +
                                "\r\nPrintoutDefinition = IsNull(Wdr_Definicja, ''), " +
                                "\r\nIsCompressed = IsNull(Wdr_Kompresja, 0), " +
                                "\r\nPrintoutEngineType = IsNull(Wdr_Typ, 0)," +
                                "\r\nIgnoreApplicationFilter = IsNull(Wdr_IgnorujFiltrApp, 0)," +
                                "\r\nIgnoreApplicationSorting = IsNull(Wdr_IgnorujKluczApp, 0)" +
                                "\r\nFROM CDN.Wydruki" +
                                "\r\nWHERE Wdr_ID = @id AND Wdr_Standardowy = @isStandard";

            using (var connection = await _dbConnectionFactory.CreateConfigConnection())
            {
                // The anonymous object's property names supply the @id and @isStandard parameters.
                var queryResult = await connection.QueryAsync<PrintoutData>(query, new { id = printoutDefinitionInfo.Id, isStandard });
                // Extra rows are ignored. With no row, null is returned and no decoding happens.
                var printoutData = queryResult.FirstOrDefault();

                if (printoutData != null)
                {
                    printoutData.PrintoutDefinitionType = printoutDefinitionInfo.Type;
                    printoutData.Id = printoutDefinitionInfo.Id;
                    // Decoding can throw for malformed or undecompressible data, and that
                    // exception leaves Load.
                    printoutData.PrintoutDefinitionBytes = PrintoutDefinitionDecoder.Decode(printoutData.PrintoutDefinition, printoutData.IsCompressed,
                        printoutData.PrintoutEngineType, _printDecompressor);
                }

                return printoutData;
            }
        }


        public async Task<PrintoutEngineType> GetPrintoutEngineType(PrintoutDefinitionInfo printoutDefinitionInfo)
        {
            var isStandard = printoutDefinitionInfo.Type == PrintoutDefinitionType.Standard ? 1 : 0;

            const string query = "\r\nSELECT PrintoutEngineType = IsNull(Wdr_Typ, 0)" +
                                 "\r\nFROM CDN.Wydruki" +
                                 "\r\nWHERE Wdr_ID = @id AND Wdr_Standardowy = @isStandard";

            using (var connection = await _dbConnectionFactory.CreateConfigConnection())
            {
                // Unlike Load, a missing row throws InvalidOperationException from
                // QueryFirstAsync. The integer column is mapped to the enum.
                return await connection.QueryFirstAsync<PrintoutEngineType>(query, new { id = printoutDefinitionInfo.Id, isStandard });
            }
        }
    }
}
