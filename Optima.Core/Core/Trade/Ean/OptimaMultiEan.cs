/*
 * Generates the next free EAN barcode for a product from the configured type and its lower and
 * upper bounds. GenerateNextEan takes a starting number from the highest stored EAN through
 * GetLastEanValue and GetLastEan, then shapes it with the Ean model. It then loops: it builds the
 * code with its check digit, validates it against the upper bound, and queries CDN.TwrEan and
 * CDN.Towary until it finds an unused code. The number grows by one on each attempt. Passing the
 * bound throws EanOutOfBoundsException, while a number too short for a checksum returns an empty
 * string.
 */
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Trade.Ean.Enums;
using Optima.Core.Trade.Ean.Models;
using Optima.Core.Trade.Exceptions;
using System.Threading.Tasks;
using Dapper;
using System.Data;
using System;

namespace Optima.Core.Trade.Ean
{
    public class OptimaMultiEan: IOptimaMultiEan
    {
        private readonly IOptimaConfiguration _optimaConfiguration;
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        private readonly ILogger<OptimaMultiEan> _logger;

        public OptimaMultiEan(
            IOptimaConfiguration optimaConfiguration,
            IOptimaDbConnectionFactory optimaDbConnectionFactory,
            ILogger<OptimaMultiEan> logger)
        {
            _optimaConfiguration = optimaConfiguration;
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _logger = logger;
        }

        /// <summary>
        /// productId is left out of the product-code check in CheckIfUsed, so the product's own
        /// code does not count as taken.
        /// </summary>
        public async Task<string> GenerateNextEan(int productId = 0)
        {
            var type = _optimaConfiguration.GetValueOrDefault<EanType>("GenerowanieEAN");

            var eanMinValue = _optimaConfiguration.GetValueOrDefault<ulong>("GenerowanieEANOd");
            var eanMaxValue = _optimaConfiguration.GetValueOrDefault<ulong>("GenerowanieEANDo");

            var eanService = new Models.Ean(type);
            var lastEanValue = await GetLastEanValue(eanService, eanMinValue);

            // A configured maximum of 0 falls back to the largest value of the type's length.
            var adjustedEanMaxValue = (eanMaxValue == 0) ? eanService.MaxUlongValue : eanMaxValue;
            // For E13 with no maximum, 9999999999999 loses its last digit in AdjustToEanLength and
            // is multiplied by 10. That gives 9999999999990, the bound used both for the full code
            // in ValidateEanValue and for the counter below.
            var allowedAttempts = 10 * eanService.AdjustToEanLength(adjustedEanMaxValue);

            // One connection serves every lookup in the loop; Dapper opens it for each call while
            // it is closed.
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();

            // A stored last code of 1234567890128 gives 123456789013 here, which already has 12
            // digits and so passes through unchanged.
            var eanValue = eanService.AdjustToEanLength(lastEanValue);

            while (true)
            {
                var newEan = eanService.Create(eanValue);

                if (string.IsNullOrEmpty(newEan))
                {
                    _logger.LogWarning("Failed to create EAN from value {Value}", eanValue);

                    return string.Empty;
                }

                if (!ValidateEanValue(newEan, allowedAttempts))
                {
                    _logger.LogWarning("Reached maximum EAN value limit");
                    throw new EanOutOfBoundsException();
                }

                var found = await CheckIfUsed(connection, newEan, productId);

                if (!found)
                {
                    return newEan;
                }

                // Moves to the next base number, and Create computes its check digit again on the
                // next pass.
                eanValue++;

                if (eanValue > allowedAttempts)
                {
                    _logger.LogWarning("Unable to generate unique EAN - exceeded maximum attempts");

                    throw new EanOutOfBoundsException();
                }
            }
        }

        /// <summary>
        /// Returns the number after the highest matching stored EAN, or else the configured
        /// minimum; with no minimum set, the start is 201 for every size.
        /// </summary>
        private async Task<ulong> GetLastEanValue(Models.Ean eanService, ulong minValue)
        {
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            var lastEanValue = await GetLastEan(connection, eanService, minValue);

            if (lastEanValue > minValue)
            {
                return lastEanValue + 1;
            }

            if (minValue == 0 && eanService.Size == 13)
            {
                return 201;
            }

            return minValue > 0 ? minValue : 201;
        }

        /// <summary>
        /// First looks at the highest EAN of the type's length and accepts it only if it starts
        /// with the minimum's digits. Failing that, it takes the highest EAN starting with those
        /// digits at any length. It returns the number without its check digit, or 0 when nothing
        /// matches.
        /// </summary>
        private static async Task<ulong> GetLastEan(IDbConnection connection, Models.Ean eanService, ulong minValue)
        {
            var eanToSearch = minValue;

            if (eanToSearch == 0 && eanService.Size == 13)
            {
                eanToSearch = 201;
            }

            // For digit strings of equal length, descending string order matches numeric order.
            var foundEan = await connection.QueryFirstOrDefaultAsync<string>(
                "SELECT TOP 1 TwE_EAN FROM CDN.TwrEan WHERE LEN(TwE_EAN) = @eanSize ORDER BY TwE_EAN DESC",
                    new { eanSize = eanService.Size });

            if (!string.IsNullOrEmpty(foundEan) && IsMatchingMinValue(foundEan, eanToSearch))
            {
                return GetEanNumber(foundEan);
            }

            if (minValue > 0)
            {
                foundEan = await connection.QueryFirstOrDefaultAsync<string>(
                    "SELECT TOP 1 TwE_EAN FROM CDN.TwrEan WHERE TwE_EAN LIKE @minValue + '%' ORDER BY TwE_EAN DESC",
                        new { minValue = minValue.ToString() });

                if (!string.IsNullOrEmpty(foundEan))
                {
                    return GetEanNumber(foundEan);
                }
            }

            return 0;
        }

        private static async Task<bool> CheckIfUsed(IDbConnection connection, string ean, int productId)
        {
            // The code counts as taken when it exists in CDN.TwrEan or equals the code of a
            // different product in CDN.Towary.
            var query = @"
            IF EXISTS (SELECT TwE_EAN FROM CDN.TwrEan WHERE TwE_EAN = @Ean)
            OR EXISTS (SELECT Twr_TwrId FROM CDN.Towary WHERE Twr_Kod = @Ean AND Twr_TwrId <> @ProductId)
            SELECT 1 ELSE SELECT 0";

            var result = await connection.ExecuteScalarAsync<int>(query, new { Ean = ean, ProductId = productId });

            return result == 1;
        }

        private static bool ValidateEanValue(string ean, ulong maxValue)
        {
            if (string.IsNullOrEmpty(ean))
            {
                return false;
            }

            if (!ulong.TryParse(ean, out ulong eanNumber))
            {
                return false;
            }

            // Rejects numbers made only of nines, whose successor gains a digit, so 9999 turns
            // into 10000.
            if (eanNumber.ToString().Length < (eanNumber + 1).ToString().Length)
            {
                return false;
            }

            if (maxValue != 0 && eanNumber > maxValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For example, "1234567890128" returns 123456789012; empty, one-character or non-numeric
        /// input returns 0.
        /// </summary>
        private static ulong GetEanNumber(string eanString)
        {
            if (string.IsNullOrEmpty(eanString) || eanString.Length < 2)
            {
                return 0;
            }

            // Remove the last character (the check digit)
            string numericPart = eanString.Substring(0, eanString.Length - 1);
            
            if (!ulong.TryParse(numericPart, out ulong eanNumber))
            {
                return 0;
            }

            return eanNumber;
        }

        private static bool IsMatchingMinValue(string foundEan, ulong minValue)
        {
            // If no min value specified, always match
            if (minValue == 0)
            {
                return true;
            }
            
            // Convert minValue to string
            string minValueStr = minValue.ToString();
            
            // Check if foundEan starts with the minValue digits
            if (foundEan.Length < minValueStr.Length)
            {
                return false;
            }
            
            return foundEan.Substring(0, minValueStr.Length) == minValueStr;
        }
    }
}
