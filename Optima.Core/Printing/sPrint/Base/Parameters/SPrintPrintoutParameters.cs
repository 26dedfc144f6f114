/*
 * Extends the shared printout parameters with license-server information. The database info,
 * printout definition and dynamic variables go to the base constructor, while LicenseServerInfo is
 * set once here and exposed read-only.
 */
using System.Collections.Generic;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Printing.sPrint.Base.Parameters;

public class SPrintPrintoutParameters : PrintoutParametersBase
{
    public SPrintPrintoutParameters(DataStoreDatabaseInfo dataStoreDatabaseInfo, PrintoutDefinitionInfo printoutDefinitionInfo, LicenseServerInfo licenseServerInfo, IDictionary<string, DynamicVariable> dynamicVariables)
        : base(dataStoreDatabaseInfo, printoutDefinitionInfo, dynamicVariables)
    {
        LicenseServerInfo = licenseServerInfo;
    }

    public LicenseServerInfo LicenseServerInfo { get; }
}
