using System;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Common.Constants;
using Optima.Core.KSeF.Exports.Dto.Enums;

namespace Optima.Core.KSeF.Exports.Mappers.Common
{
    /// <summary>
    /// Provides common methods for mapping tax identification (NIP) data for both FA (Entity2) and FA RR (Entity3) formats.
    /// Contains shared logic for tax ID mapping that is identical across all entity mappers.
    /// </summary>
    public static class TaxIdentificationMapper
    {
        /// <summary>
        /// Maps tax identification data (NIP) to a DaneIdentyfikacyjnePodmiot3 entity with cleaning and routing logic.
        /// Handles whitespace/hyphen removal and determines whether to use NIP, NrVatUE, or KodKraju fields
        /// based on country code.
        /// </summary>
        /// <param name="daneIdentyfikacyjne">Entity to populate with tax identification data.</param>
        /// <param name="taxId">Raw tax ID string from database that needs cleaning and routing.</param>
        /// <param name="countryCode">ISO country code for routing decision between domestic and EU formats.</param>
        /// <param name="identifierType">
        /// Optional explicit identifier type to determine routing decision.
        /// When null, uses country-based routing (Poland domestic identifiers + EU VAT numbers).
        /// When specified, routes tax ID to appropriate field based on identifier type (e.g., IdNumber, InternalId).
        /// </param>
        public static void MapTaxIdentification(DaneIdentyfikacyjnePodmiot3 daneIdentyfikacyjne, string taxId, string countryCode, Entity3IdentifierType? identifierType = null)
        {
            // A null or blank taxId becomes empty, which leads to BrakId below.
            var cleanedTaxId = taxId?.Trim() ?? string.Empty;

            // Whitespace and hyphens are stripped only for tax-style identifiers. ID numbers and
            // internal IDs keep their formatting.
            if (identifierType is null or Entity3IdentifierType.None or Entity3IdentifierType.TaxId or Entity3IdentifierType.EUVatNumber)
            {
                cleanedTaxId = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(cleanedTaxId);
            }

            // BrakId is set only after cleaning, so an ID made only of hyphens also counts as
            // missing.
            if (string.IsNullOrEmpty(cleanedTaxId))
            {
                daneIdentyfikacyjne.BrakId = true;
                return;
            }

            // A type of None follows the same country-based routing as a null type.
            if (identifierType is not null and not Entity3IdentifierType.None)
            {
                HandleIdentifierType(daneIdentyfikacyjne, cleanedTaxId, countryCode, identifierType.Value);
                return;
            }

            HandleLegacyIdentifierType(daneIdentyfikacyjne, cleanedTaxId, countryCode);
        }

        /// <summary>
        /// Handles identifier type-specific VAT ID mapping logic, routing the cleaned tax ID
        /// to the appropriate DaneIdentyfikacyjnePodmiot fields based on the explicit identifier type.
        /// </summary>
        /// <param name="entity">Entity to populate with tax identification data.</param>
        /// <param name="cleanedTaxId">Cleaned VAT ID string that needs routing.</param>
        /// <param name="countryCode">Country code for routing decision and validation.</param>
        /// <param name="identifierType">Explicit identifier type for routing decision.</param>
        private static void HandleIdentifierType(DaneIdentyfikacyjnePodmiot3 entity, string cleanedTaxId, string countryCode, Entity3IdentifierType identifierType)
        {
            switch (identifierType)
            {
                case Entity3IdentifierType.IdNumber:
                {
                    // NrID is set even when the country code cannot be parsed.
                    if (Enum.TryParse(countryCode, out TKodKraju kodKraju))
                    {
                        entity.KodKraju = kodKraju;
                    }
                    entity.NrID = cleanedTaxId.Replace("." , string.Empty);
                    break;
                }
                case Entity3IdentifierType.InternalId:
                {
                    entity.IDWew = cleanedTaxId;
                    break;
                }
                default:
                {
                    HandleLegacyIdentifierType(entity, cleanedTaxId, countryCode);
                    break;
                }
            }
        }

        /// <summary>
        /// Handles legacy country-based identifier mapping logic.
        /// Routes identifiers to NIP when the country code is missing or PL, to NrVatUE for EU member states,
        /// and to NrID (without dots) for all other countries.
        /// </summary>
        /// <param name="entity">Entity to populate with tax identification data.</param>
        /// <param name="cleanedTaxId">Cleaned VAT ID string that needs routing.</param>
        /// <param name="countryCode">Country code for routing decision and validation.</param>
        private static void HandleLegacyIdentifierType(DaneIdentyfikacyjnePodmiot3 entity, string cleanedTaxId, string countryCode)
        {
            // This check is exact and case-sensitive, so padded or lower-case codes do not route
            // to NIP.
            if (string.IsNullOrEmpty(countryCode) || countryCode == GeneralConst.Countries.POLAND)
            {
                entity.NIP = cleanedTaxId;
                return;
            }

            // EU codes are tried before the general country list, so EU countries get NrVatUE
            // rather than NrID.
            if (Enum.TryParse(countryCode, out TKodyKrajowUE kodUE))
            {
                entity.KodUE = kodUE;
                entity.NrVatUE = cleanedTaxId;
                return;
            }

            if (Enum.TryParse(countryCode, out TKodKraju kodKraju))
            {
                entity.KodKraju = kodKraju;
                entity.NrID = cleanedTaxId.Replace(".", string.Empty);
                return;
            }

            // An unparseable country code still keeps the identifier, in NrID, with no country
            // set.
            entity.NrID = cleanedTaxId.Replace(".", string.Empty);
        }
    }
}
