/*
 * Builds the KSeF configuration for the logged-in operator and the current company from several
 * sources. The authentication method comes from the operator row in the configuration database,
 * and the work mode and tax number come from Optima configuration. The exchange directory comes
 * from the path provider, and the test flag comes from app settings. GetConfiguration collects
 * these in turn and packs them into a KSeFConfigurationDto, in which the test flag overrides the
 * connection mode. An unknown authentication method or work mode raises
 * IncorrectKsefConfigurationException, so no DTO is returned from incomplete settings.
 */
using System;
using System.Threading.Tasks;
using Dapper;
using KSeFConfigurationProvision;
using KSeFConnector.ApiKsef.Models.Authorization;
using Optima.Core;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Authentication;
using Optima.Core.KSeF.Configuration;

namespace KSeFIntegration
{
    internal class KSeFConfigurationProvider : IConfigurationProvider
    {
        private readonly IOptimaApplication _optimaApplication;
        private readonly IAppSettingsProvider _appSettingsProvider;
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        private readonly IOptimaConfiguration _optimaConfiguration;
        private readonly IPathProvider _pathProvider;

        public KSeFConfigurationProvider(
            IOptimaConfiguration optimaConfiguration,
            IPathProvider pathProvider,
            IAppSettingsProvider appSettingsProvider,
            IOptimaDbConnectionFactory optimaDbConnectionFactory,
            IOptimaApplication optimaApplication)
        {
            _optimaConfiguration = optimaConfiguration;
            _pathProvider = pathProvider;
            _appSettingsProvider = appSettingsProvider;
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _optimaApplication = optimaApplication;
        }

        public async Task<KSeFConfigurationDto> GetConfiguration()
        {
            var authenticationMethod = await GetAuthenticationMethod();
            // The work mode is read and validated even when the test flag later replaces it, so an
            // invalid code fails in test as well.
            var connectionMode = GetConnectionMode();
            // Hyphens and spaces are stripped, so "123-456-78 90" becomes "1234567890". The
            // context type is always NIP.
            var identifier = _optimaConfiguration.GetValueOrDefault<string>("FirmaNIP").Replace("-", "").Replace(" ", "");
            var contextIdType = ContextIdentifierType.NIP;
            var exchangeDirectory = GetExchangeDirectory();
            var isTestEnvironment = GetIsTestEnvironment();

            return new KSeFConfigurationDto(
                authenticationMethod,
                // The environment the client connects to: the test flag wins over the work mode.
                isTestEnvironment ? KSeFConnector.Entity.Enums.ConnectionMode.Test : connectionMode,
                identifier,
                contextIdType,
                exchangeDirectory,
                isTestEnvironment);
        }

        private async Task<AuthenticationMethod> GetAuthenticationMethod()
        {
            // The connection is disposed when the method returns or throws, including for an
            // unconfigured method.
            using (var connection = _optimaDbConnectionFactory.CreateConfigConnection())
            {
                var operatorId = _optimaApplication.Login.OperatorID;
                // QueryFirstAsync throws if no operator row matches. A NULL column gives null,
                // which reaches the default case like any code other than 1, 2 or 3.
                var authOperator = await connection.QueryFirstAsync<int?>(
                    "select Ope_KSeFAuthenticationMethod from cdn.operatorzy where ope_opeid = @operatorId",
                    new { operatorId = operatorId });
                switch (authOperator)
                {
                    case 1:
                        return AuthenticationMethod.KSeFCertificate;
                    case 2:
                        return AuthenticationMethod.QualifiedSignature;
                    case 3:
                        return AuthenticationMethod.KSeFToken;
                    default:
                        throw new IncorrectKsefConfigurationException($"KSeF authentication method is not configured for current operator. Value: {authOperator}");
                }
            }
        }

        private KSeFConnector.Entity.Enums.ConnectionMode GetConnectionMode()
        {
            var workMode = _optimaConfiguration.GetValueOrDefault<int>("KSeFTrybPracy");

            // Code 0 is Hybrid, 1 is HybridSynchronous, 2 is Asynchronous. The work mode is no
            // environment: every known mode connects to production (the test setting picks the
            // test environment in GetConfiguration), an unknown code stays an error.
            switch (workMode)
            {
                case 0:
                case 1:
                case 2:
                    return KSeFConnector.Entity.Enums.ConnectionMode.Production;
                default:
                    throw new IncorrectKsefConfigurationException($"Unable to determine KSeF work mode. Value: {workMode}");
            }
        }

        private string GetExchangeDirectory()
        {
            // Both values are fetched before the check, and the company folder is ignored when the
            // base is empty.
            var baseExchangeDirectory = _pathProvider.GetBaseExchangeDirectory();
            var baseCompanyFolder = _pathProvider.GetSafeCompanyFolderName();

            // With no base directory the result is an empty string instead of a path.
            if (string.IsNullOrEmpty(baseExchangeDirectory))
            {
                return string.Empty;
            }

            // For example, base "D:\Exchange" and company folder "Firma" give
            // "D:\Exchange\Firma\KSeF".
            return System.IO.Path.Combine(baseExchangeDirectory, baseCompanyFolder, "KSeF");
        }

        private bool GetIsTestEnvironment()
        {
            return _appSettingsProvider.IsKsefTest();
        }
    }
}
