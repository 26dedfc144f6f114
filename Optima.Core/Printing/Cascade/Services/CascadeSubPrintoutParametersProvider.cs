/*
 * Builds a parameter object for one cascade sub-printout by choosing a parameter class from the
 * engine type and feeding it connection details, the definition and a variable dictionary. Both
 * types share the same database info built from the credentials container. Only the sPrint type
 * also takes the licence server.
 */
using System;
using System.Collections.Generic;
using Optima.Core.Abstractions;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Cascade.Parameters;
using Optima.Printing.Enums;
using Optima.Printing.Parameters;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Printing.Cascade.Services
{
    /// <summary>
    /// Gives each sub-printout the parameters of its engine over the signed-in company's database,
    /// with an empty variable dictionary the cascade fills from its row. The sPrint engine gets the
    /// licence server registered by the host, or none.
    /// </summary>
    public class CascadeSubPrintoutParametersProvider : ICascadeSubPrintoutParametersProvider
    {
        private readonly ICredentialsContainer _credentials;
        /// <summary>
        /// May be null when the host supplies none; it is passed to the sPrint parameters
        /// unchanged.
        /// </summary>
        private readonly LicenseServerInfo _licenseServerInfo;

        public CascadeSubPrintoutParametersProvider(ICredentialsContainer credentials, LicenseServerInfo licenseServerInfo = null)
        {
            _credentials = credentials;
            _licenseServerInfo = licenseServerInfo;
        }

        public IPrintoutParameters GetPrintoutParameters(PrintoutDefinitionInfo printoutDefinitionInfo, PrintoutEngineType engineType)
        {
            // Credentials are read on each call rather than copied in the constructor, so each
            // call uses the values the container holds at that moment.
            var dataStoreDatabaseInfo = new DataStoreDatabaseInfo(_credentials.CompanyDatabaseServer, _credentials.CompanyDatabaseName,
                _credentials.SqlCompanyUsername, _credentials.SqlCompanyPassword, _credentials.CompanyDatabaseIntegratedSecurity);
            // Each call creates its own dictionary, so no two returned parameter objects are given
            // the same instance.
            var dynamicVariables = new Dictionary<string, DynamicVariable>();

            switch (engineType)
            {
                case PrintoutEngineType.Cascade:
                    return new CascadePrintoutParameters(dataStoreDatabaseInfo, printoutDefinitionInfo, dynamicVariables);
                case PrintoutEngineType.sPrint:
                    return new SPrintPrintoutParameters(dataStoreDatabaseInfo, printoutDefinitionInfo, _licenseServerInfo, dynamicVariables);
                // Any engine type other than Cascade and sPrint fails here, with no fallback
                // parameter set.
                default:
                    throw new NotSupportedException($"Printouts of engine type {engineType} are not supported in a cascade");
            }
        }
    }
}
