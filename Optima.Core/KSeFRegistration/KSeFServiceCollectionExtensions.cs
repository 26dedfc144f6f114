/*
 * Registers the KSeF services in a dependency injection container through one extension method
 * that callers chain onto their service collection. Most registrations are scoped, so each scope
 * gets its own instance. The client provider is the one singleton, so its cached connection and
 * its init lock are shared by every caller in the container.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;

// The tests register the KSeF services the way AddOptimaCore does.
[assembly: InternalsVisibleTo("Program.Tests")]

namespace KSeFRegistration
{
    internal static class KSeFServiceCollectionExtensions
    {
        /// <summary>
        /// Adds registrations only and resolves nothing, so the order of the calls below does not
        /// matter.
        /// </summary>
        public static Microsoft.Extensions.DependencyInjection.IServiceCollection AddKSeFServices(this Microsoft.Extensions.DependencyInjection.IServiceCollection services)
        {
            // The client provider reads this configuration on every GetClient call and compares it
            // with the cached client's configuration, rebuilding the connection when they differ.
            services.AddScoped<KSeFConfigurationProvision.IConfigurationProvider, KSeFIntegration.KSeFConfigurationProvider>();
            services.AddScoped<Optima.Core.KSeF.Authentication.ICertificateStore, Optima.Core.KSeF.Authentication.CertificateStore>();

            // The client provider calls this login service only when a new connector starts
            // without a refresh token.
            services.AddScoped<KSeFClientConfiguration.IClientConfigurator, KSeFClientAuthentication.KSeFClientLoginService>();
            // These three authenticators have no interface, so consumers must ask for the concrete
            // class.
            services.AddScoped<Optima.Ksef.CertificateAuth.CertificateKsefAuthenticator>();
            services.AddScoped<Optima.Ksef.SignedAuth.XmlSignedKsefAuthenticator>();
            services.AddScoped<Optima.Ksef.TokenAuth.TokenKsefAuthenticator>();
            services.AddScoped<Optima.Core.KSeF.Offline.IKSeFCertificateUrlGenerator, KSeFCertificateUrls.CertificateUrlGenerator>();

            // The client provider reads the stored refresh token through this interface when it
            // builds client parameters.
            services.AddScoped<KSeFTokenStore.ITokenStore, KSeFTokenRefresh.TokenRefreshService>();

            services.AddScoped<KSeFTokenRepository.ITokenRepository, TokenStorage.DbTokenStore>();

            // A single instance lets the connection cache and its semaphore work across scopes;
            // ResetClient on it clears the cache for everyone.
            services.AddSingleton<KSeFClientProvider.IClientProvider, KSeFClients.ClientProvider>();

            // Mappers
            services.AddScoped<Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.BuyerEntityMapper>();
            // The mappers are also registered by concrete type only.
            services.AddScoped<Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapper>();
            services.AddScoped<Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.IssuerEntityMapper>();
            services.AddScoped<Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.PayerRecipientMapper>();

            // Handlers
            services.AddScoped<Optima.Core.KSeF.Exports.Mappers.IKSeFDbInvoiceHandler, Optima.Core.KSeF.Exports.Mappers.KSeFDbInvoiceHandler>();
            // This mapper is resolved through the generic interface closed over DokumentHaMag, so
            // it must be requested with that exact type argument.
            services.AddScoped<Optima.Core.KSeF.Abstractions.IKSeFInvoiceMapper<CDNHlmn.DokumentHaMag>, Optima.Core.KSeF.Exports.Mappers.KSeFDokumentHaMagInvoiceMapper>();

            services.AddScoped<KSeFInvoiceMapping.IInvoiceEnvelopeMapper, InvoiceMapping.InvoiceMapperRouter>();
            services.AddScoped<Optima.Core.KSeF.Imports.Abstractions.IInvoiceRepository, KSeFInvoiceStore.KSeFInvoiceRepository>();
            services.AddScoped<Optima.Core.KSeF.Imports.Abstractions.IPaymentMethodsRepository, PaymentMethods.PaymentMethodsRepository>();
            services.AddScoped<Optima.Core.KSeF.Imports.Abstractions.IPaymentMethodEnricher, KsefPaymentMethods.PaymentMethodEnricher>();
            services.AddScoped<KSeFInvoiceSummaries.IInvoiceSummaryMapper, KsefInvoiceMapping.InvoiceMetadataMapper>();
            services.AddScoped<KSeFMetadataBatches.IInvoiceMetadataBatchHandler, App.InvoiceMetadata.InvoiceMetadataWriter>();
            services.AddScoped<Optima.Core.KSeF.Imports.Abstractions.IContractorRepository, App.Contractors.ContractorRepository>();
            services.AddScoped<Optima.Core.KSeF.Imports.Abstractions.IContractorDataEnricher, ContractorEnrichment.ContractorDataEnricher>();
            services.AddScoped<Optima.Core.KSeF.Imports.Abstractions.IKSeFMetadataService, KSeFMetadata.KSeFMetadataService>();
            services.AddScoped<Optima.Core.KSeF.Imports.Service.IKSeFImportService, KSeFImports.KSeFInvoiceImporter>();
            services.AddScoped<Optima.Core.KSeF.Exports.IKSeFExportService, KsefExport.KsefExportService>();
            services.AddScoped<Optima.Core.KSeF.Services.IKSeFTokenService, KSeFTokens.KSeFTokenService>();
            services.AddScoped<Optima.Core.KSeF.Services.IKSeFAuthenticationService, KSeFAuthentication.KSeFAuthenticationService>();
            services.AddScoped<Optima.Core.KSeF.Services.IKSeFService, Optima.Core.KSeF.Services.KSeFService>();
            services.AddScoped<Optima.Core.KSeF.Offline.IKSeFOfflineService, KSeFOffline.OfflineService>();
            services.AddScoped<Optima.Core.KSeF.Exports.IHaMagExportService, Optima.Core.KSeF.Exports.HaMagExportService>();

            // Returning the same collection lets callers chain further registrations.
            return services;
        }
    }
}
