/*
 * Shared base for mappers that turn a KSeF invoice envelope into a KSeFInvoiceDto for a given
 * buyer tax identity. It keeps the tax id passed to its constructor and gives subclasses address
 * copying and connection-mode translation, while each subclass supplies Create.
 */
using System;
using KSeFConnection;
using KSeFConnector;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Core.KSeF.Imports.Dto;

namespace InvoiceMapperBases
{
    internal abstract class InvoiceMapperBase
    {
        /// <summary>
        /// Holds the tax id exactly as it was passed to the constructor; it is set once and is
        /// readonly.
        /// </summary>
        protected readonly string taxId;

        protected InvoiceMapperBase(string nip)
        {
            taxId = nip;
        }

        protected KSeFInvoiceDto MapAddress(KSeFInvoiceDto dto, Adres? adres)
        {
            // A null address returns the dto untouched, so any address fields it already has keep
            // their values.
            if (adres is null)
            {
                return dto;
            }

            dto.Adres = adres.PelnyAdres;
            dto.KodKraju = adres.KodKraju.ToString();
            // Null optional parts become empty strings. PelnyAdres and KodKraju are copied without
            // this fallback.
            dto.Wojewodztwo = adres.Wojewodztwo ?? string.Empty;
            dto.Powiat = adres.Powiat ?? string.Empty;
            dto.Gmina = adres.Gmina ?? string.Empty;
            dto.Ulica = adres.Ulica ?? string.Empty;
            dto.NrDomu = adres.NrDomu ?? string.Empty;
            dto.NrLokalu = adres.NrLokalu ?? string.Empty;
            dto.Miejscowosc = adres.Miejscowosc ?? string.Empty;
            dto.KodPocztowy = adres.KodPocztowy ?? string.Empty;
            dto.Poczta = adres.Poczta ?? string.Empty;
            dto.GLN = adres.GLN ?? string.Empty;

            return dto;
        }

        /// <summary>
        /// Translates the connection mode into a numeric code: Demo gives 0, Test gives 1 and
        /// Production gives 2. Any other value throws ArgumentOutOfRangeException.
        /// </summary>
        protected static int MapConnectionMode(ConnectionMode connectionMode)
            => connectionMode switch
            {
                ConnectionMode.Test =>1,
                ConnectionMode.Demo => 0,
                ConnectionMode.Production => 2,
                _ => throw new ArgumentOutOfRangeException(nameof(connectionMode), "Incorrect KSeF connection mode")
            };

        public abstract KSeFInvoiceDto Create(KSeFClientHolder client, InvoiceEnvelope dto, string buyerTaxIdentity);
    }
}
