/*
 * Holds one immutable set of KSeF connection settings: the authentication method, the connection
 * mode, the context identifier and its type, the exchange directory and the test flag. All values
 * are set once in the constructor and exposed read-only. Equals is not overridden, so == still
 * compares references, and IsEquivalentTo gives the value comparison instead.
 */
using Optima.Core.KSeF.Authentication;
using KSeFConnector.Entity.Enums;
using KSeFConnector.ApiKsef.Models.Authorization;

namespace Optima.Core.KSeF.Configuration
{
    public class KSeFConfigurationDto
    {
        private readonly AuthenticationMethod _authenticationMethod;
        private readonly ConnectionMode _connectionMode;
        private readonly string _authenticationContextId;
        private readonly ContextIdentifierType _authenticationContextIdType;
        private readonly string _exchangeDirectory;
        private readonly bool _isTestEnvironment;

        /// <summary>
        /// No argument is checked, so null strings are stored as given.
        /// </summary>
        public KSeFConfigurationDto(
            AuthenticationMethod authenticationMethod,
            ConnectionMode connectionMode,
            string authenticationContextId,
            ContextIdentifierType authenticationContextIdType,
            string exchangeDirectory,
            bool isTestEnvironment)
        {
            _authenticationMethod = authenticationMethod;
            _connectionMode = connectionMode;
            _authenticationContextId = authenticationContextId;
            _authenticationContextIdType = authenticationContextIdType;
            _exchangeDirectory = exchangeDirectory;
            _isTestEnvironment = isTestEnvironment;
        }
        public AuthenticationMethod AuthenticationMethod => _authenticationMethod;

        public ConnectionMode ConnectionMode => _connectionMode;

        public string AuthenticationContextId => _authenticationContextId;

        public ContextIdentifierType AuthenticationContextIdType => _authenticationContextIdType;

        public string ExchangeDirectory => _exchangeDirectory;

        public bool IsTestEnvironment => _isTestEnvironment;

        /// <summary>
        /// Returns false for null and true for the same instance. Otherwise it returns true only if
        /// all six values match. Strings are compared with ==, which is ordinal and case-sensitive,
        /// so the directories "C:\KSeF" and "c:\ksef" count as different, while two null context
        /// ids count as equal.
        /// </summary>
        public bool IsEquivalentTo(KSeFConfigurationDto other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return AuthenticationMethod == other.AuthenticationMethod &&
                   ConnectionMode == other.ConnectionMode &&
                   AuthenticationContextId == other.AuthenticationContextId &&
                   AuthenticationContextIdType == other.AuthenticationContextIdType &&
                   ExchangeDirectory == other.ExchangeDirectory &&
                   IsTestEnvironment == other.IsTestEnvironment;
        }
    }
}
