/*
 * Maps a CDNHlmn.DokumentHaMag to an FA3 KSeF invoice. The constructor reads the current company
 * stamp once, adds a custom footer from configuration, and creates the sub-mappers that share the
 * connection factory. MapKsefInvoice then assembles the header, the issuer from the cached company
 * data, the buyer, the payers and recipient, the invoice data, and the footer. Company data is
 * loaded only at construction, so later changes to the stamp are not seen by an existing instance.
 */
using System.Threading.Tasks;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Abstractions;
using Optima.Core.KSeF.Exports.Mappers.Base;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using Optima.Core.KSeF.Exports.Mappers.DocumentHaMagInvoiceMappers;

namespace Optima.Core.KSeF.Exports.Mappers
{
    public class KSeFDokumentHaMagInvoiceMapper : KSeFInvoiceBaseMapper, IKSeFInvoiceMapper<CDNHlmn.DokumentHaMag>
    {
        private readonly IssuerEntityMapper issuerEntityMapper;
        private readonly ComBuyerEntityMapper buyerEntityMapper;
        private readonly ComPayerRecipientMapper payerRecipientMapper;
        private readonly ComInvoiceDataMapper comInvoiceDataMapper;
        private readonly CompanyDataModel companyData;

        public KSeFDokumentHaMagInvoiceMapper(IOptimaDbConnectionFactory dbConnectionFactoryFactory, IOptimaConfiguration optimaConfiguration)
        {
            using (var conn = dbConnectionFactoryFactory.CreateCompanyConnection())
            {
                // Only the row with PC_Aktualna = 1 is read, and no such row throws
                // InvalidOperationException. The name parts are joined with ISNULL and RTRIM, so
                // "Firma" with NULL second and third parts becomes "Firma" with no trailing
                // spaces. SystemCurrency is always 'PLN'.
                companyData = conn.QueryFirstOrDefault<CompanyDataModel>(@"
            SELECT 
                PC_Email AS Email,
                PC_Telefon AS Phone,
                PC_NipE AS StampTaxId,
                PC_NipKraj AS CompanyTaxIdCountryCode,
                RTRIM(ISNULL(PC_Nazwa1, '') + ' ' + ISNULL(PC_Nazwa2, '') + ' ' + ISNULL(PC_Nazwa3, '')) AS StampFullName,
                PC_KrajISO AS StampAddressCountryCode,
                PC_Wojewodztwo AS StampAddressVoivodeship,
                PC_Powiat AS StampAddressCounty,
                PC_Gmina AS StampAddressMunicipality,
                PC_Miasto AS StampAddressCity,
                PC_Ulica AS StampAddressStreet,
                PC_NrDomu AS StampAddressHouseNumber,
                PC_NrLokalu AS StampAddressApartmentNumber,
                PC_KodP AS StampAddressPostalCode,
                PC_Poczta AS StampAddressPostOffice,
                'PLN' AS SystemCurrency,
                PC_PUESC AS EORI,
                PC_BDO AS BDO,
                PC_Regon AS REGON,
                PC_KRS_Numer AS KRSNumber,
                PC_ILNGLNWlasny AS GLN
            FROM [CDN].[Pieczatki]
            WHERE PC_Aktualna = 1") ?? throw new System.InvalidOperationException("Company data not found");

                // CustomFooter is set after the query and before the sub-mappers are created, so
                // the same companyData instance passed on below already carries it.
                companyData.CustomFooter = optimaConfiguration.GetValueOrDefault<string>("WydrFiP_Opis2");

                issuerEntityMapper = new IssuerEntityMapper();
                buyerEntityMapper = new ComBuyerEntityMapper(dbConnectionFactoryFactory);
                payerRecipientMapper = new ComPayerRecipientMapper(dbConnectionFactoryFactory);
                comInvoiceDataMapper = new ComInvoiceDataMapper(companyData, dbConnectionFactoryFactory);
            }
        }

        public async Task<KSeFConnector.Entity.Faktura.IFaktura> MapKsefInvoice(CDNHlmn.DokumentHaMag inputInvoice)
        {
            // The header and issuer come only from cached data. The remaining parts each need an
            // awaited mapper call, made one after another.
            var faktura = new KSeFConnector.Entity.Faktura.FA3.Faktura
            {
                Naglowek = MapHeader(),
                Podmiot1 = issuerEntityMapper.MapFromCompanyDataModel(companyData)
            };

            // podmiot1, podmiot3 and fp are all the same faktura object; each line fills one more
            // property of it.
            var podmiot1 = faktura;
            podmiot1.Podmiot2 = await buyerEntityMapper.MapBuyerEntity(inputInvoice);

            var podmiot3 = faktura;
            podmiot3.Podmiot3 = await payerRecipientMapper.MapPayersAndRecipient(inputInvoice);

            var fp = faktura;
            fp.Fa = await comInvoiceDataMapper.MapInvoiceData(inputInvoice);
            // The footer is built from the cached company data, including the CustomFooter read
            // from configuration.
            faktura.Stopka = MapFooter(companyData);
            return faktura;
        }
    }
}
