/*
 * Supplies the parameter definitions and SQL query that SPrintPrintout reads and rewrites,
 * asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Optima.Printing.sPrint.Base.Document;

namespace Optima.Printing.sPrint.Base;

public interface ISPrintDataProvider
{
    Task<IEnumerable<SPrintDocumentParameter>> GetParameters();

    Task<string> GetSqlQuery();
}
