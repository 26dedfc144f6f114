/*
 * Builds the buyer section (PodmiotNabywca) of an FA3 KSeF invoice from a CDNHlmn.DokumentHaMag.
 * MapBuyerEntity chooses one identity path: a final consumer with no tax id, or a business
 * customer whose tax id is placed by transaction type. It then fills the address, looks up the
 * buyer contractor's EORI in the company database, sets the JST and GV flags from the document's
 * KSeF entity roles, and adds contact data. The only state is the connection factory, which opens
 * a new connection on each EORI lookup.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using KSeFConnector.Entity.Faktura.FA3;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.Base;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;

namespace Optima.Core.KSeF.Exports.Mappers.DocumentHaMagInvoiceMappers
{
    public class ComBuyerEntityMapper
    {
        private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

        public ComBuyerEntityMapper(IOptimaDbConnectionFactory dbConnectionFactory)
        {
            _dbConnectionFactory = dbConnectionFactory;
        }

        public async Task<PodmiotNabywca> MapBuyerEntity(CDNHlmn.DokumentHaMag inputInvoice)
        {
            // The numeric Export value is cast straight to ExportTransactionType.
            // MapBusinessCustomer uses it to decide where the tax id goes.
            var transactionType = (ExportTransactionType)inputInvoice.Export;
            var podNipKraj = inputInvoice.PodNipKraj;
            // The first non-null of PodNipE, PodNumerNIP.NipE and PodNumerNIP.Nip is taken. An
            // empty PodNipE is therefore not replaced by the later sources. A non-empty value is
            // passed through RemoveWhitespacesAndHyphens; otherwise the result is string.Empty.
            var nipToUse = !string.IsNullOrEmpty(inputInvoice.PodNipE ?? inputInvoice.PodNumerNIP.NipE ?? inputInvoice.PodNumerNIP.Nip)
                ? KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(inputInvoice.PodNipE ?? inputInvoice.PodNumerNIP.NipE ?? inputInvoice.PodNumerNIP.Nip)
                : string.Empty;

            // DaneIdentyfikacyjne is created up front so both identity branches can write into it
            // through the null-forgiving accessor.
            PodmiotNabywca result = new PodmiotNabywca
            {
                DaneIdentyfikacyjne = new DaneIdentyfikacyjneNabywca()
            };

            // The final-consumer path needs both an empty tax id and Finalny == 1. A final
            // consumer that has a tax id is mapped as a business customer.
            if (string.IsNullOrEmpty(nipToUse) && inputInvoice.Finalny == 1)
            {
                MapFinalConsumer(inputInvoice, result);
            }
            else
            {
                MapBusinessCustomer(inputInvoice, transactionType, result, nipToUse, podNipKraj);
            }

            // Map address
            result.Adres = MapAddress(inputInvoice.PodNipKraj, inputInvoice.PodAdres);

            // When HasAnyAddressField finds nothing set, the address is dropped so the buyer
            // carries no empty Adres object.
            if (!InvoiceDataMapper.HasAnyAddressField(result.Adres))
            {
                result.Adres = null;
            }

            await MapEoriAsync(inputInvoice, result);

            MapPrzedsiebiorcaTypFromPodmiotyKSeF(inputInvoice, result);
            MapContactInfo(inputInvoice, result);
            return result;
        }

        /// <summary>
        /// Top-level Telefon and Email are filled only when the document's buyer is also its
        /// recipient. DaneKontaktowe is a one-element array, created only when the phone or the
        /// email is non-empty.
        /// </summary>
        private static void MapContactInfo(CDNHlmn.DokumentHaMag inputInvoice, PodmiotNabywca result)
        {
            string? email = null;
            string? phone = null;

            if (!string.IsNullOrEmpty(inputInvoice.Podmiot.Telefon))
            {
                phone = inputInvoice.Podmiot.Telefon;
                // Phone numbers are capped at 16 characters; a 20-character value keeps its first
                // 16.
                if (phone.Length > 16)
                {
                    phone = phone.Substring(0, 16);
                }
            }

            if (!string.IsNullOrEmpty(inputInvoice.Podmiot.Email))
            {
                email = inputInvoice.Podmiot.Email;
            }

            if (inputInvoice.PodID == inputInvoice.Odbiorca.ID)
            {
                result.Telefon = new[] { phone! };
                result.Email = email;
            }

            if (!string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(phone))
            {
                var dane = new DaneKontaktowe();

                if (!string.IsNullOrEmpty(email))
                {
                    dane.Email = email;
                }

                if (!string.IsNullOrEmpty(phone))
                {
                    dane.Telefon = phone;
                }
                    
                result.DaneKontaktowe = [dane];
            }
        }

        /// <summary>
        /// National and PurchaserIsTaxPayer transactions write the tax id directly as NIP. EU and
        /// all other transactions hand the country code and tax id to BuyerEntityMapper.
        /// </summary>
        private static void MapBusinessCustomer(CDNHlmn.DokumentHaMag inputInvoice, ExportTransactionType transactionType, PodmiotNabywca result, string nip, string countryCode)
        {
            if (transactionType == ExportTransactionType.National || transactionType == ExportTransactionType.PurchaserIsTaxPayer)
            {
                result.DaneIdentyfikacyjne!.NIP = nip;
            }
            else if (BuyerEntityMapper.IsEuTransaction(transactionType))
            {
                BuyerEntityMapper.MapEuTransaction(result, countryCode, nip);
            }
            else
            {
                BuyerEntityMapper.MapNonEuTransaction(result, countryCode, nip);
            }

            // The three name parts are joined with single spaces and trimmed only at the ends. For
            // example, "A", "" and "C" become "A  C" with a double space inside. The result is cut
            // to 240 characters. An all-empty name leaves Nazwa unset.
            var fullName = (inputInvoice.PodNazwa1 + " " + inputInvoice.PodNazwa2 + " " + inputInvoice.PodNazwa3).Trim();
            if (fullName.Length > 240)
            {
                fullName = fullName.Substring(0, 240);
            }

            if (fullName.Length > 0)
            {
                result.DaneIdentyfikacyjne!.Nazwa = fullName;
            }
        }

        /// <summary>
        /// Maps EORI from the contractor's Knt_IdSisc when the document has a payer of entity type 1.
        /// </summary>
        private async Task MapEoriAsync(CDNHlmn.DokumentHaMag inputInvoice, PodmiotNabywca result)
        {
            // The connection is disposed after each call. The query runs even when the payer
            // condition below fails.
            using (IDbConnection conn = _dbConnectionFactory.CreateCompanyConnection())
            {
                string? eori = await conn.QueryFirstOrDefaultAsync<string>(
                    "SELECT Knt_IdSisc FROM cdn.Kontrahenci WHERE Knt_KntId = @contractorId;",
                    new { contractorId = inputInvoice.PodID });

                // The EORI value comes from the buyer contractor (PodID), but whether it is used
                // depends on the payer: a non-zero payer ID with PodmiotTyp 1.
                if (inputInvoice.Platnik.ID != 0 && inputInvoice.Platnik.PodmiotTyp == 1 && !string.IsNullOrEmpty(eori))
                {
                    result.EORI = eori;
                }
            }
        }

        private static void MapPrzedsiebiorcaTypFromPodmiotyKSeF(CDNHlmn.DokumentHaMag inputInvoice, PodmiotNabywca result)
        {
            // With no KSeFPodmioty3 collection, JST and GV keep their defaults. Otherwise both are
            // always assigned, true or false.
            if (inputInvoice.KSeFPodmioty3 == null)
            {
                return;
            }

            var rolePodmiotu = inputInvoice.KSeFPodmioty3
                .Cast<CDNHlmn.IKSeFPodmiot3>()
                .Select(e => e.RolaPodmiotu)
                .ToList();

            // Any entry with role 8 sets JST, and any entry with role 10 sets GV. Duplicate roles
            // have no further effect.
            result.JST = rolePodmiotu.Exists(r => r == 8);
            result.GV = rolePodmiotu.Exists(r => r == 10);
        }

        /// <summary>
        /// BrakId marks the buyer as having no identifier. The first name and last name are derived
        /// from PodNazwa1, falling back to PodNazwa2 for the last name.
        /// </summary>
        private static void MapFinalConsumer(CDNHlmn.DokumentHaMag inputInvoice, PodmiotNabywca podmiot2)
        {
            podmiot2.DaneIdentyfikacyjne!.BrakId = true;

            // Handle cases where 'odbNazwa' is only one entity - split by whitespace
            var odbNazwa = inputInvoice.PodNazwa1;
            var nameParts = odbNazwa.Split(' ').ToList();

            // With no space, PodNazwa1 is the first name and PodNazwa2 supplies the last name:
            // "Jan" with "Kowalski" gives Jan / Kowalski.
            if (nameParts.Count < 2)
            {
                var firstName = nameParts.FirstOrDefault();
                if (!string.IsNullOrEmpty(firstName))
                {
                    podmiot2.DaneIdentyfikacyjne!.ImiePierwsze = firstName;
                }

                if (inputInvoice.PodNazwa2.Length > 0)
                {
                    podmiot2.DaneIdentyfikacyjne!.Nazwisko = inputInvoice.PodNazwa2;
                }
            }
            else
            {
                // Extract first name (first word) and last name (rest of the string)
                if (nameParts[0].Length > 0)
                {
                    podmiot2.DaneIdentyfikacyjne!.ImiePierwsze = nameParts[0];
                }

                // The last name is everything after the first space. For example, "Jan Maria
                // Kowalski" gives Jan / "Maria Kowalski". A leading space, as in " Jan", splits
                // into "" and "Jan", so the first name is skipped and Nazwisko becomes "Jan".
                var firstWhitespace = odbNazwa.IndexOf(' ');
                if (firstWhitespace >= 0 && odbNazwa.Substring(firstWhitespace + 1).Length > 0)
                {
                    podmiot2.DaneIdentyfikacyjne!.Nazwisko = odbNazwa.Substring(firstWhitespace + 1);
                }
            }
        }

        private static Adres MapAddress(string countryIsoCode, CDNHeal.IAdres value)
        {
            // "EL" (after trimming and upper-casing) is rewritten to "GR" before parsing. Other
            // codes are parsed case-insensitively as they are. A blank code defaults to PL, and a
            // code with no matching TKodKraju member makes Enum.Parse throw.
            var normalizedCountryCode = countryIsoCode.Trim().ToUpper() == "EL" ? "GR" : countryIsoCode;

            return new Adres
            {
                KodKraju = !string.IsNullOrWhiteSpace(normalizedCountryCode) 
                    ? (TKodKraju)Enum.Parse(typeof(TKodKraju), normalizedCountryCode, true) 
                    : TKodKraju.PL,
                Ulica = value.Ulica,
                NrDomu = value.NrDomu,
                NrLokalu = value.NrLokalu,
                Miejscowosc = value.Miasto,
                KodPocztowy = value.KodPocztowy,
                Poczta = value.Poczta,
                Gmina = value.Gmina,
                Powiat = value.Powiat,
                Wojewodztwo = value.Wojewodztwo
            };
        }
    }
}
