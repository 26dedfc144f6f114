using System;
using System.Threading.Tasks;
using InvoiceMapping;
using KSeFConnection;
using KSeFConnector;
using KSeFConnector.ApiKsef.Models.Authorization;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Enums;
using KsefPaymentMethods;
using Optima.Core.KSeF.Authentication;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// It builds a KSeFTestHost, which writes the shared configuration.
    /// </summary>
    [Collection("KSeF")]
    public class KSeFMapperTests
    {
        [Theory]
        [InlineData(2, 23, ProductType.Item, ExportTransactionType.National, TStawkaPodatku.Stawka23)]
        [InlineData(2, 8, ProductType.Item, ExportTransactionType.National, TStawkaPodatku.Stawka8)]
        [InlineData(1, 0, ProductType.Item, ExportTransactionType.National, TStawkaPodatku.Zwolniona)]
        [InlineData(2, 0, ProductType.Item, ExportTransactionType.National, TStawkaPodatku.SprzedazZwolnionaZDostawWewnatrzwspolnotowych)]
        [InlineData(2, 0, ProductType.Item, ExportTransactionType.IntraCommunity, TStawkaPodatku.WSTO_EE)]
        [InlineData(2, 0, ProductType.Item, ExportTransactionType.NonEU, TStawkaPodatku.WDT_ExportPoza_EU)]
        [InlineData(4, 0, ProductType.Item, ExportTransactionType.PurchaserIsTaxPayer, TStawkaPodatku.BrakStawki)]
        [InlineData(4, 23, ProductType.Service, ExportTransactionType.National, TStawkaPodatku.NP)]
        [InlineData(4, 23, ProductType.Service, ExportTransactionType.OutsideCountryTerritoryNPRate, TStawkaPodatku.NP_P2)]
        public void TheVatRateOfALine_FollowsFlagRateAndTransaction(int flag, int rate, ProductType product, ExportTransactionType export, TStawkaPodatku expected)
        {
            Assert.Equal(expected, InvoiceDataMapper.GetKsefVatRate(flag, rate, product, export));
        }

        [Fact]
        public void ARateTheServiceDoesNotKnow_IsRefused()
        {
            // 19% is not among the rates the mapping knows.
            Assert.Throws<ArgumentOutOfRangeException>(() => InvoiceDataMapper.GetKsefVatRate(2, 19m, ProductType.Item, ExportTransactionType.National));
        }

        [Theory]
        // An advance invoice in gross prices: 123.00 at 23% is 100.00 net.
        [InlineData(DocumentKind.SalesInvoiceAdvanceInvoice, 0, 2, 0, 0, 0, 0, 100)]
        // A value correction of an advance invoice: line value over the proforma quantity.
        [InlineData(DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection, 0, 1, 0, 0, 50, 0, 12.5)]
        // A quantity correction: line value over the corrected quantity.
        [InlineData((DocumentKind)302000, 1, 1, 0, 0, -30, -3, 10)]
        // A value correction in net prices: price after less price before.
        [InlineData((DocumentKind)302000, 2, 1, 90, 100, 0, 0, -10)]
        // A value correction in gross prices: the gross difference less its VAT share.
        [InlineData((DocumentKind)302000, 2, 2, 110.7, 123, 0, 0, -10)]
        public void TheNetUnitPrice_FollowsKindAndCorrection(DocumentKind kind, int correction, int priceType, double after, double before, double lineValue, double correctedQuantity, double expected)
        {
            // Decimals arrive as double, since attribute arguments cannot be decimal. Every row
            // shares proforma quantity 4 and proforma price 123. The advance value correction is
            // 50 / 4 = 12.5. The gross value correction is (110.7 - 123) / 1.23 = -10.
            var price = PriceCalculationService.CalculateNetPrice(new PriceCalculationParameters
            {
                DocumentKind = kind, DocumentCorrectionType = correction, PriceType = priceType, TaxRate = 23m, DecimalPlaces = 2,
                UnitPriceAfterDiscount = (decimal)after, UnitPriceBeforeDiscount = (decimal)before, UnitPriceAfterDiscountProforma = 123m,
                LineValue = (decimal)lineValue, QuantityProforma = 4m, QuantityCorrection = (decimal)correctedQuantity
            });

            Assert.Equal((decimal)expected, price);
        }

        private sealed class PaymentForms : IPaymentMethodsRepository
        {
            /// <summary>
            /// Only KSeF id 6 and the name "Gotowka" resolve. The "Kredyt" row matches neither and
            /// stays null.
            /// </summary>
            public Task<int?> GetPaymentFormIdByKsefIdAsync(int? ksefId) => Task.FromResult(ksefId == 6 ? 7 : (int?)null);
            public Task<int?> GetPaymentFormIdByNameAsync(string name) => Task.FromResult(name == "Gotowka" ? 3 : (int?)null);
        }

        [Theory]
        [InlineData(6, "Przelew", 7)]
        [InlineData(1, "Gotowka", 3)]
        [InlineData(5, "Kredyt", null)]
        public async Task ThePaymentForm_IsFoundByKsefIdThenByName(int ksefId, string name, int? expected)
        {
            // The KSeF id is tried first. The name is used only when the id finds nothing.
            var invoice = await new PaymentMethodEnricher(new PaymentForms()).EnrichAsync(new KSeFInvoiceDto { FormaPlatnosciId = ksefId, FormaPlatnosci = name });

            Assert.Equal(expected, invoice.PaymentFormId);
        }

        [Theory]
        [InlineData(false, false, "FA (3)", 1, "5842000112")]
        [InlineData(true, false, "FA (2)", 1, "5842000112")]
        [InlineData(false, true, "FA (3)", 2, "5213017228")]
        public void ADownloadedInvoice_IsMappedByItsSchemaAndSide(bool fa2, bool issuedByUs, string systemCode, int register, string counterparty)
        {
            // The side follows the host's NIP. As seller (5842000112) the invoice is ours,
            // register 2, and the counterparty is the buyer. Otherwise it is register 1 with the
            // seller as counterparty.
            var host = new KSeFTestHost(issuedByUs ? "5842000112" : "5213017228");
            var fa3 = KSeFImportTests.Invoice("5842000112", "5213017228", "FV/9/2026");
            // The FA (2) entity reuses the FA (3) parts, so only the schema type differs between
            // rows.
            var entity = fa2
                ? (KSeFConnector.Entity.Faktura.IFaktura)new KSeFConnector.Entity.Faktura.FA2.Faktura { Naglowek = fa3.Naglowek, Podmiot1 = fa3.Podmiot1, Podmiot2 = fa3.Podmiot2, Fa = fa3.Fa }
                : fa3;
            // The connection mode here is Production, and Server is expected as 2. The import
            // test, on the test server, expects 1.
            var configuration = new KSeFConfigurationDto(AuthenticationMethod.KSeFToken, ConnectionMode.Production, host.Nip, ContextIdentifierType.NIP, string.Empty, false);
            var holder = new KSeFClientHolder(new Client(new ClientParameters { ConnectionMode = ConnectionMode.Production }), configuration);

            var invoice = new InvoiceMapperRouter(host.Configuration).Map(holder, new InvoiceEnvelope { Entity = entity, Xml = "<Faktura/>" }, "KSEF-1");

            Assert.Equal(systemCode, invoice.SystemCode);
            Assert.Equal(register, invoice.RejestrTyp);
            Assert.Equal(counterparty, invoice.NIP);
            Assert.Equal(2, invoice.Server);
            Assert.Equal("Przelew", invoice.FormaPlatnosci);
            Assert.Equal(DateTime.Today.AddDays(14), invoice.TerminPlatnosci);
        }
    }
}
