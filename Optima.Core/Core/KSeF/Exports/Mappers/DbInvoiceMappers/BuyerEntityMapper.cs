namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers
{
    using System.Collections.Generic;
    using System.Linq;
    using KSeFConnector.Entity.Enums;
    using KSeF.Exports.Dto.Enums;
    using KSeF.Exports.Mappers.DbInvoiceMappers.Models;
    using KSeFConnector.Entity.Faktura.Base;
    using KSeFConnector.Entity.Faktura.FA3;

    /// <summary>
    /// Mapper for buyer entity.
    /// </summary>
    public class BuyerEntityMapper
    {
        /// <summary>
        /// Maps a document header model to the buyer entity.
        /// </summary>
        /// <param name="documentHeader">The document header model containing the source data.</param>
        /// <param name="thirdPartyEntities">The list of third party entities.</param>
        /// <returns>The mapped buyer entity.</returns>
        public PodmiotNabywca MapFromDocumentHeaderModel(DocumentHeaderModel documentHeader, List<DocumentEntity3Model> thirdPartyEntities)
        {
            var exportTransactionType = documentHeader.ExportTransactionType;
            var nipCountry = documentHeader.PayerTaxIdCountryCode;
            // The tax number is normalised once here, and every identifier branch below reuses it.
            // An empty result here decides whether a final customer is mapped as a private
            // consumer.
            var nip = 
                !string.IsNullOrEmpty(documentHeader.PayerTaxId) 
                    ? KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(documentHeader.PayerTaxId) 
                    : string.Empty;

            // The identification object is created before mapping, because every branch below
            // writes into it without checking for null.
            PodmiotNabywca result = new PodmiotNabywca { DaneIdentyfikacyjne = new DaneIdentyfikacyjneNabywca() };
            MapIdentificationData(result, documentHeader, exportTransactionType, nipCountry, nip);
            // The address country comes from the tax-id country code, not from the transaction
            // type. An EU buyer can therefore still get a PL address country when its code is
            // empty.
            MapAddress(result, documentHeader, nipCountry);
            MapAdditionalFields(result, documentHeader);
            MapThirdPartyEntities(thirdPartyEntities, result);

            return result;
        }

        /// <summary>
        /// Maps the identification data for the buyer.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        /// <param name="exportTransactionType">The export transaction type.</param>
        /// <param name="nipCountry">The country code of the NIP.</param>
        /// <param name="nip">The NIP number.</param>
        private static void MapIdentificationData(PodmiotNabywca result, DocumentHeaderModel documentHeader, ExportTransactionType exportTransactionType, string nipCountry, string nip)
        {
            // A buyer is treated as a private consumer only when both the tax number is empty and
            // the final-customer flag equals 1; a final customer who has a tax number is still
            // mapped as an identified entity.
            if (string.IsNullOrEmpty(nip) && documentHeader.IsFinalCustomer == 1)
            {
                MapIndividualConsumer(result, documentHeader);
                return;
            }

            MapIdentifiedEntity(result, documentHeader, exportTransactionType, nipCountry, nip);
        }

        /// <summary>
        /// Maps an individual consumer (no NIP, final customer).
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        private static void MapIndividualConsumer(PodmiotNabywca result, DocumentHeaderModel documentHeader)
        {
            result.DaneIdentyfikacyjne.BrakId = true;
            var payerName = documentHeader.PayerName1;
            // Splitting on single spaces keeps empty entries, so a double space or leading space
            // yields empty parts; the length checks below skip them.
            var parts = payerName.Split(' ').ToList();

            // A one-word name becomes the first name and PayerName2 supplies the surname.
            // PayerName2 must not be null here, or Length throws.
            if (parts.Count < 2)
            {
                var imie = parts.FirstOrDefault();
                if (!string.IsNullOrEmpty(imie))
                {
                    result.DaneIdentyfikacyjne.ImiePierwsze = imie;
                }
                if (documentHeader.PayerName2.Length > 0)
                {
                    result.DaneIdentyfikacyjne.Nazwisko = documentHeader.PayerName2;
                }
                return;
            }

            if (parts[0].Length > 0)
            {
                result.DaneIdentyfikacyjne.ImiePierwsze = parts[0];
            }
            // Everything after the first space is the surname, e.g. "Jan Maria Kowalska" gives
            // first name "Jan" and surname "Maria Kowalska".
            int spaceIndex = payerName.IndexOf(" ", System.StringComparison.Ordinal);
            if (spaceIndex >= 0 && payerName.Substring(spaceIndex + 1).Length > 0)
            {
                result.DaneIdentyfikacyjne.Nazwisko = payerName.Substring(spaceIndex + 1);
            }
        }

        /// <summary>
        /// Maps an identified entity (has NIP or EU VAT number).
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        /// <param name="exportTransactionType">The export transaction type.</param>
        /// <param name="nipCountry">The country code of the NIP.</param>
        /// <param name="nip">The NIP number.</param>
        private static void MapIdentifiedEntity(PodmiotNabywca result, DocumentHeaderModel documentHeader, ExportTransactionType exportTransactionType, string nipCountry, string nip)
        {
            MapIdentifier(result, exportTransactionType, nipCountry, nip);
            MapName(result, documentHeader);
        }

        /// <summary>
        /// Maps the business name for the buyer.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        private static void MapName(PodmiotNabywca result, DocumentHeaderModel documentHeader)
        {
            // The three name lines are joined with spaces and trimmed, so empty lines leave no
            // outer padding, though an empty middle line leaves a double space inside.
            var name = (documentHeader.PayerName1 + " " + documentHeader.PayerName2 + " " + documentHeader.PayerName3).Trim();
            // The name is cut to 240 characters. Example: a 300-character joined name keeps only
            // its first 240.
            if (name.Length > 240)
            {
                name = name.Substring(0, 240);
            }
            if (name.Length > 0)
            {
                result.DaneIdentyfikacyjne.Nazwa = name;
            }
        }

        /// <summary>
        /// Maps the business address for the buyer.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        /// <param name="nipCountry">The country code of the NIP.</param>
        private static void MapAddress(PodmiotNabywca result, DocumentHeaderModel documentHeader, string nipCountry)
        {
            // A fresh address is filled first and then dropped when no field got a value, so the
            // buyer never carries an empty address element.
            result.Adres = new Adres();

            MapAddressCountry(result, documentHeader, nipCountry);
            MapAddressFields(result, documentHeader);

            if (!InvoiceDataMapper.HasAnyAddressField(result.Adres))
            {
                result.Adres = null;
            }
        }

        /// <summary>
        /// Maps the country code for the buyer's address.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        /// <param name="nipCountry">The country code of the NIP.</param>
        private static void MapAddressCountry(PodmiotNabywca result, DocumentHeaderModel documentHeader, string nipCountry)
        {
            // PL is only the default when either the country code or nipCountry is empty; a
            // non-empty code that fails to parse leaves the country unset.
            if (!string.IsNullOrEmpty(documentHeader.PayerTaxIdCountryCode) && !string.IsNullOrEmpty(nipCountry))
            {
                // Greece's VAT prefix is "EL" but its country code is "GR", so "EL" is swapped
                // before parsing. Other values are parsed trimmed and in upper case, so " de" or
                // "de" give DE.
                var kodKraju = documentHeader.PayerTaxIdCountryCode.Trim().ToUpper() == "EL" ? "GR" : documentHeader.PayerTaxIdCountryCode.Trim().ToUpper();
                if (System.Enum.TryParse<TKodKraju>(kodKraju, out var kod))
                {
                    result.Adres.KodKraju = kod;
                }
            }
            else
            {
                result.Adres.KodKraju = TKodKraju.PL;
            }
        }

        /// <summary>
        /// Maps individual address fields.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        private static void MapAddressFields(PodmiotNabywca result, DocumentHeaderModel documentHeader)
        {
            if (!string.IsNullOrEmpty(documentHeader.PayerState))
            {
                result.Adres.Wojewodztwo = documentHeader.PayerState;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerCounty))
            {
                result.Adres.Powiat = documentHeader.PayerCounty;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerMunicipality))
            {
                result.Adres.Gmina = documentHeader.PayerMunicipality;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerStreet))
            {
                result.Adres.Ulica = documentHeader.PayerStreet;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerHouseNumber))
            {
                result.Adres.NrDomu = documentHeader.PayerHouseNumber;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerApartmentNumber))
            {
                result.Adres.NrLokalu = documentHeader.PayerApartmentNumber;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerCity))
            {
                result.Adres.Miejscowosc = documentHeader.PayerCity;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerPostalCode))
            {
                result.Adres.KodPocztowy = documentHeader.PayerPostalCode;
            }
            if (!string.IsNullOrEmpty(documentHeader.PayerPostOffice))
            {
                result.Adres.Poczta = documentHeader.PayerPostOffice;
            }
            if (!string.IsNullOrEmpty(documentHeader.ContractorGLN))
            {
                result.Adres.GLN = documentHeader.ContractorGLN;
            }
        }

        /// <summary>
        /// Maps additional fields for the buyer.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="documentHeader">The document header data.</param>
        private static void MapAdditionalFields(PodmiotNabywca result, DocumentHeaderModel documentHeader)
        {
            // EORI is written only for a buyer with a non-zero entity id, entity type 1 and a
            // non-empty EORI; otherwise the field stays unset.
            if (documentHeader.PayerEntityId == 0 || documentHeader.PayerEntityType != 1 || string.IsNullOrEmpty(documentHeader.ContractorEORI))
            {
                return;
            }
            result.EORI = documentHeader.ContractorEORI;
        }

        /// <summary>
        /// Maps third-party entity role flags (JST and GV) onto the buyer.
        /// </summary>
        /// <param name="thirdPartyEntities">The third-party entities.</param>
        /// <param name="result">The buyer entity to populate.</param>
        private void MapThirdPartyEntities(List<DocumentEntity3Model> thirdPartyEntities, PodmiotNabywca result)
        {
            // With no list the JST and GV flags keep their defaults; with an empty list both are
            // set to false.
            if (thirdPartyEntities == null)
            {
                return;
            }
            // A role of 8 sets JST and a role of 10 sets GV, each independently of the other.
            result.JST = thirdPartyEntities.Exists(e => e.EntityRole == 8);
            result.GV = thirdPartyEntities.Exists(e => e.EntityRole == 10);
        }

        /// <summary>
        /// Maps the identifier (NIP, EU NIP, or foreign tax ID) for the buyer.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="exportTransactionType">The export transaction type.</param>
        /// <param name="nipCountry">The country code of the NIP.</param>
        /// <param name="nip">The NIP number.</param>
        private static void MapIdentifier(PodmiotNabywca result, ExportTransactionType exportTransactionType, string nipCountry, string nip)
        {
            // For domestic sales and sales where the purchaser is the taxpayer, the cleaned tax
            // number goes straight into NIP. No country code is set, and the value may be empty.
            if (exportTransactionType == ExportTransactionType.National || exportTransactionType == ExportTransactionType.PurchaserIsTaxPayer)
            {
                result.DaneIdentyfikacyjne.NIP = nip;
            }
            else if (IsEuTransaction(exportTransactionType))
            {
                MapEuTransaction(result, nipCountry, nip);
            }
            else
            {
                MapNonEuTransaction(result, nipCountry, nip);
            }
        }

        /// <summary>
        /// Determines whether the transaction is an EU transaction.
        /// </summary>
        /// <param name="exportTransactionType">The transaction type.</param>
        /// <returns>True if it is an EU transaction.</returns>
        public static bool IsEuTransaction(ExportTransactionType exportTransactionType)
        {
            // Only these five transaction types count as EU. Any type not listed here or in the
            // domestic check above falls through to the non-EU mapping.
            return exportTransactionType == ExportTransactionType.IntraCommunity ||
                   exportTransactionType == ExportTransactionType.ThreeSidedIntraCommunity ||
                   exportTransactionType == ExportTransactionType.IntraCommunityCustomerIsTaxpayer ||
                   exportTransactionType == ExportTransactionType.OSSProcedure ||
                   exportTransactionType == ExportTransactionType.SMEProcedure;
        }

        /// <summary>
        /// Maps an EU intra-community transaction identifier.
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="nipCountry">The EU country code.</param>
        /// <param name="nip">The VAT number.</param>
        public static void MapEuTransaction(PodmiotNabywca result, string nipCountry, string nip)
        {
            // An empty or unparseable country code falls back to PL instead of leaving KodUE
            // empty, so an EU buyer with a bad code is reported under PL.
            TKodyKrajowUE kodUE = string.IsNullOrEmpty(nipCountry) ? TKodyKrajowUE.PL : (System.Enum.TryParse(nipCountry, out TKodyKrajowUE kod) ? kod : TKodyKrajowUE.PL);

            result.DaneIdentyfikacyjne.KodUE = kodUE;
            // kodUE is a non-null enum value here, so HasValue is always true and NrVatUE is
            // always the field filled; the NrID branch is never reached.
            if (result.DaneIdentyfikacyjne.KodUE.HasValue)
            {
                result.DaneIdentyfikacyjne.NrVatUE = nip;
            }
            else
            {
                result.DaneIdentyfikacyjne.NrID = nip.Replace(".", "");
            }
        }

        /// <summary>
        /// Maps a non-EU transaction identifier (foreign tax ID).
        /// </summary>
        /// <param name="result">The buyer entity to populate.</param>
        /// <param name="nipCountry">The country code.</param>
        /// <param name="nip">The tax identification number.</param>
        public static void MapNonEuTransaction(PodmiotNabywca result, string nipCountry, string nip)
        {
            // Same fallback as for EU codes: an empty or unknown country becomes PL. Example: "XX"
            // gives PL with the raw number in NrID.
            TKodKraju kodKraju = string.IsNullOrEmpty(nipCountry) ? TKodKraju.PL : (System.Enum.TryParse(nipCountry, out TKodKraju kod) ? kod : TKodKraju.PL);

            result.DaneIdentyfikacyjne.KodKraju = kodKraju;
            // Dots are stripped here in addition to the whitespace and hyphens already removed
            // from the tax number, e.g. "12.345-6" becomes "123456".
            result.DaneIdentyfikacyjne.NrID = nip.Replace(".", "");
        }
    }
}
