using System;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Common.Constants;

namespace Optima.Core.KSeF.Exports.Mappers.Common
{
    /// <summary>
    /// Provides helper methods for common entity mapping operations in KSeF export processing.
    /// Contains utility functions for address processing, name formatting, and phone number handling.
    /// </summary>
    public static class EntityMappingHelpers
    {
        /// <summary>
        /// Maps country code string to TKodKraju enum for address mapping.
        /// Handles special cases like "EL" -> "GR" conversion for Greece.
        /// </summary>
        /// <param name="address">Address entity to update with country code.</param>
        /// <param name="countryCode">Country code string (e.g., "PL", "DE", "EL").</param>
        public static void MapAddressCountryCode(Adres address, string countryCode)
        {
            // A null or empty country code defaults the address to Poland.
            if (string.IsNullOrEmpty(countryCode))
            {
                address.KodKraju = TKodKraju.PL;
                return;
            }

            // The trimmed, upper-case copy is compared against the alternative Greek code and
            // otherwise parsed.
            var trimmedCode = countryCode.Trim().ToUpper();

            // Any code other than the Greek alternative is parsed trimmed and in upper case.
            var codeToParse = trimmedCode == GeneralConst.Countries.GREECE_ALTERNATIVE_CODE
                ? GeneralConst.Countries.GREECE_CODE
                : trimmedCode;

            // When the code cannot be parsed, KodKraju keeps its previous value.
            if (Enum.TryParse(codeToParse, out TKodKraju parsedCountryCode))
            {
                address.KodKraju = parsedCountryCode;
            }
        }

        /// <summary>
        /// Truncates a full name to the maximum allowed length (240 characters) for KSeF API requirements.
        /// </summary>
        /// <param name="fullName">Full name to truncate if necessary.</param>
        /// <returns>Truncated name if exceeds 240 characters, otherwise original name.</returns>
        public static string TruncateFullName(string fullName)
        {
            const int maxNameLength = 240;
            // A null fullName throws NullReferenceException here.
            return fullName.Length > maxNameLength ? fullName.Substring(0, maxNameLength) : fullName;
        }

        /// <summary>
        /// Combines three name parts (first name, last name, additional name) with proper spacing and length validation.
        /// </summary>
        /// <param name="firstLine">First name component.</param>
        /// <param name="secondLine">Last name component.</param>
        /// <param name="thirdLine">Additional name component (optional).</param>
        /// <returns>Combined and trimmed name, truncated to 240 characters if necessary.</returns>
        public static string JoinNamePartsAndTruncate(string firstLine, string secondLine, string thirdLine)
        {
            // Trim only removes outer spaces, so a missing middle part leaves a double space
            // between the others.
            return TruncateFullName($"{firstLine} {secondLine} {thirdLine}".Trim());
        }

        /// <summary>
        /// Truncates phone number to the maximum allowed length (16 digits) for KSeF API requirements.
        /// </summary>
        /// <param name="phoneNumber">Phone number to process.</param>
        /// <returns>Truncated phone number not exceeding 16 characters.</returns>
        public static string TruncatePhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return string.Empty;
            }

            const int maxPhoneLength = 16;
            // The cut is by characters, so formatting characters count toward the 16.
            return phoneNumber.Length > maxPhoneLength ? phoneNumber.Substring(0, maxPhoneLength) : phoneNumber;
        }
    }
}
