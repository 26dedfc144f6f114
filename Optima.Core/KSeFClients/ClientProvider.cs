using System.Threading.Tasks;
using KSeFConnector;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Enums;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Services;

using System;

namespace KSeFClients
{
/// <summary>
/// Shared holder for one client. GetClient lets one caller at a time build the client and reuses it
/// while the stored settings stay equivalent.
/// </summary>
internal class ClientProvider : KSeFClientProvider.IClientProvider
{
    /// <summary>
    /// Dostawca konfiguracji KSeF
    /// </summary>
    private readonly KSeFConfigurationProvision.IConfigurationProvider _configurationProvider;

    /// <summary>
    /// Konfigurator klienta KSeF (logowanie)
    /// </summary>
    private readonly KSeFClientConfiguration.IClientConfigurator _clientConfigurator;

    /// <summary>
    /// Serwis do operacji na tokenie KSeF
    /// </summary>
    private readonly KSeFTokenStore.ITokenStore _tokenStore;

    /// <summary>
    /// Do zabezpieczenia inicjalizacji Client.
    /// </summary>
    private readonly System.Threading.SemaphoreSlim _initLock = new System.Threading.SemaphoreSlim(initialCount: 1, maxCount: 1);

    /// <summary>
    /// Zmienna przechowywująca KSeFConnector dla biężącej sesji.
    /// </summary>
    private KSeFConnection.KSeFClientHolder _client;

    public ClientProvider(KSeFConfigurationProvision.IConfigurationProvider configurationProvider, KSeFClientConfiguration.IClientConfigurator clientConfigurator, KSeFTokenStore.ITokenStore tokenStore)
    {
        _configurationProvider = configurationProvider;
        _clientConfigurator = clientConfigurator;
        _tokenStore = tokenStore;
    }

    /// <summary>
    /// Usuń cache połączenia KSeFConnector, będzie utworzony ponownie przy następnym wywołaniu GetClient.
    /// </summary>
    public void ResetClient() => _client = null;

    /// <summary>
    /// Pobiera lub tworzy połączenie klienta KSeF.
    /// </summary>
    public async Task<KSeFConnection.KSeFClientHolder> GetClient()
    {
        // Only one caller passes at a time. Concurrent callers wait here instead of each building
        // and logging in a separate client.
        await _initLock.WaitAsync();

        try
        {
            // Sprawdź czy istniejący client wciąż pasuje do konfiguracji
            if (_client != null)
            {
                // Settings are read again on every call, so a change to the stored configuration
                // replaces the client on the next request.
                var currentConfig = await _configurationProvider.GetConfiguration();
                if (_client.Configuration().IsEquivalentTo(currentConfig))
                    return _client;
            }

            // Konfiguracja się zmieniła lub nie ma clienta - utwórz nowy
            _client = await CreateClient();
            return _client;
        }
        finally
        {
            // Released in finally so that an exception from reading settings or logging in does
            // not block later callers forever.
            _initLock.Release();
        }
    }

    private async Task<KSeFConnection.KSeFClientHolder> CreateClient()
    {
        var configuration = await _configurationProvider.GetConfiguration();
        var clientParameters = await BuildClientParameters(configuration);

        var connector = new Client(clientParameters);
            
        // With no exchange directory there is nowhere to write files, so file storing is turned
        // off.
        if (string.IsNullOrEmpty(clientParameters.ExchangeDirectory))
        {
            connector.FilesToStore = StoreableFileType.NONE;
        }

        // Login runs only when the token store gave no refresh token. With a token, the client
        // renews its access token itself.
        if (connector.CurrentRefreshToken is null)
        {
            await _clientConfigurator.Configure(connector, configuration);
        }

        // The holder keeps the configuration it was built from. GetClient compares against it to
        // decide on reuse.
        var wrapper = new KSeFConnection.KSeFClientHolder(connector, configuration);

        return wrapper;
    }

    private async Task<ClientParameters> BuildClientParameters(KSeFConfigurationDto configuration)
    {
        var refreshToken = await _tokenStore.GetToken();

        // The test environment flag wins over the configured connection mode.
        var clientParameters = new ClientParameters
        {
            ContextIdentifierValue = configuration.AuthenticationContextId,
            ContextIdentifierType = configuration.AuthenticationContextIdType,
            ConnectionMode = configuration.IsTestEnvironment ? ConnectionMode.Test : configuration.ConnectionMode,
            ExchangeDirectory = configuration.ExchangeDirectory,
            AutoRefreshAccessToken = true,
            CurrentRefreshToken = refreshToken
        };

        return clientParameters;
    }
}
}
