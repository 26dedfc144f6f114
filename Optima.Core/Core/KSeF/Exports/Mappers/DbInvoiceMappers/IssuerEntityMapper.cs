/*
 * Builds a KSeF issuer entity from a CompanyDataModel. It normalizes the tax number, adds an
 * optional EU country prefix and the name, and fills an address whose country falls back to PL. It
 * then copies phone and email onto the entity and finally adds a single contact-data entry built
 * from those same values. The private helpers turn the stored phone array and email into strings
 * that are null when empty. No state is kept between calls, and each call returns a new entity.
 */
using System;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers
{
    /// <summary>
    /// Mapper for converting CompanyDataModel to PodmiotPodatnik entity.
    /// </summary>
    public class IssuerEntityMapper
    {
        /// <summary>
        /// companyData is dereferenced without a null check. Optional values that are null or empty
        /// are left unassigned rather than set to empty strings.
        /// </summary>
        public PodmiotPodatnik MapFromCompanyDataModel(CompanyDataModel companyData)
        {
            var entity = new PodmiotPodatnik
            {
                DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodatnik()
            };

            // EORI
            if (!string.IsNullOrEmpty(companyData.EORI))
                entity.EORI = companyData.EORI;

            // NIP i prefiks
            entity.DaneIdentyfikacyjne.NIP = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(companyData.StampTaxId ?? "");
            // The prefix is set only when the normalized NIP is non-empty and the country code
            // parses as a TKodyKrajowUE member name (case-sensitive by default). Otherwise
            // PodatnikPrefiksNIP keeps its default.
            if (!string.IsNullOrEmpty(entity.DaneIdentyfikacyjne.NIP) &&
                !string.IsNullOrEmpty(companyData.CompanyTaxIdCountryCode) &&
                Enum.TryParse(companyData.CompanyTaxIdCountryCode, out TKodyKrajowUE countryCode))
            {
                entity.PodatnikPrefiksNIP = countryCode;
            }

            // Unlike the optional fields, the name falls back to an empty string when missing.
            entity.DaneIdentyfikacyjne.Nazwa = companyData.StampFullName ?? "";

            // Adres
            entity.Adres = new Adres();

            // KodKraju
            if (!string.IsNullOrEmpty(companyData.StampAddressCountryCode) &&
                Enum.TryParse(companyData.StampAddressCountryCode, out TKodKraju kodKraju))
            {
                entity.Adres.KodKraju = kodKraju;
            }
            else
            {
                // A missing or unparseable country code, for example "XX", defaults to PL.
                entity.Adres.KodKraju = TKodKraju.PL;
            }

            // Each address part is copied only when non-empty, so blank values stay unset.
            if (!string.IsNullOrEmpty(companyData.StampAddressVoivodeship))
                entity.Adres.Wojewodztwo = companyData.StampAddressVoivodeship;
            if (!string.IsNullOrEmpty(companyData.StampAddressCounty))
                entity.Adres.Powiat = companyData.StampAddressCounty;
            if (!string.IsNullOrEmpty(companyData.StampAddressMunicipality))
                entity.Adres.Gmina = companyData.StampAddressMunicipality;
            if (!string.IsNullOrEmpty(companyData.StampAddressStreet))
                entity.Adres.Ulica = companyData.StampAddressStreet;
            if (!string.IsNullOrEmpty(companyData.StampAddressHouseNumber))
                entity.Adres.NrDomu = companyData.StampAddressHouseNumber;
            if (!string.IsNullOrEmpty(companyData.StampAddressApartmentNumber))
                entity.Adres.NrLokalu = companyData.StampAddressApartmentNumber;
            if (!string.IsNullOrEmpty(companyData.StampAddressCity))
                entity.Adres.Miejscowosc = companyData.StampAddressCity;
            if (!string.IsNullOrEmpty(companyData.StampAddressPostalCode))
                entity.Adres.KodPocztowy = companyData.StampAddressPostalCode;
            if (!string.IsNullOrEmpty(companyData.StampAddressPostOffice))
                entity.Adres.Poczta = companyData.StampAddressPostOffice;
            if (!string.IsNullOrEmpty(companyData.GLN))
                entity.Adres.GLN = companyData.GLN;

            // Telefon i email bezpośrednio na Podmiot
            if (!string.IsNullOrEmpty(companyData.Phone))
            {
                // Longer numbers keep their first 16 characters. A 20-character number becomes its
                // first 16, stored as a one-element array.
                string phone = companyData.Phone;
                if (phone?.Length > 16) phone = phone.Substring(0, 16);
                entity.Telefon = new[] { phone };
            }
            if (!string.IsNullOrEmpty(companyData.Email))
                entity.Email = companyData.Email;

            // DaneKontaktowe
            string dkPhone = ToTelefonString(entity.Telefon);
            string dkEmail = ToEmailString(entity.Email);
            if (!string.IsNullOrEmpty(dkEmail) || !string.IsNullOrEmpty(dkPhone))
            {
                // The single-entry array is created only when at least one value exists. The other
                // value stays null.
                entity.DaneKontaktowe = new[]
                {
                    new DaneKontaktowe
                    {
                        Email = dkEmail,
                        Telefon = dkPhone
                    }
                };
            }

            return entity;
        }

        /// <summary>
        /// Konwertuje tablicę telefonów na pojedynczy string.
        /// </summary>
        private string ToTelefonString(string[] telefon)
        {
            // No phones gives null.
            if (telefon == null || telefon.Length == 0) return null;

            var firstPhone = telefon[0];
            if (firstPhone.Length > 16)
                firstPhone = firstPhone.Substring(0, 16);

            // An empty first phone becomes null so the contact entry never carries an empty
            // string.
            return string.IsNullOrEmpty(firstPhone) ? null : firstPhone;
        }

        /// <summary>
        /// Konwertuje email na string.
        /// </summary>
        private string ToEmailString(string email)
        {
            return string.IsNullOrEmpty(email) ? null : email;
        }
    }
}
