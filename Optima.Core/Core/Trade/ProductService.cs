/*
 * Fills in the automatic code of a product when automatic numbering is enabled in the Optima
 * configuration. SetProductAutoCode opens a company database connection and, by the first part of
 * the numbering schema, either uses the product's EAN as its code or finds the next free number in
 * the product's series. Both paths query CDN.Towary through that one connection to reject or skip
 * codes already taken, and write their results straight onto the product object passed in.
 */
using CDNTwrb1;
using Dapper;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Trade.Ean;
using System;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;

namespace Optima.Core.Trade
{
    public class ProductService : IProductService
    {
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        private readonly IOptimaConfiguration _optimaConfiguration;
        private readonly IOptimaMultiEan _optimaMultiEan;
        private readonly ILogger<ProductService> _logger;

        public ProductService(
            IOptimaDbConnectionFactory optimaDbConnectionFactory,
            IOptimaConfiguration optimaConfiguration,
            IOptimaMultiEan optimaMultiEan,
            ILogger<ProductService> logger)
        {
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _optimaConfiguration = optimaConfiguration;
            _optimaMultiEan = optimaMultiEan;
            _logger = logger;
        }

        /// <inheritdoc />
        public async Task SetProductAutoCode(CDNTwrb1.ITowar product)
        {
            if (product == null)
            {
                throw new ArgumentNullException(nameof(product));
            }

            // A missing or false setting leaves the product untouched, and no connection is
            // opened.
            if (!_optimaConfiguration.GetValueOrDefault<bool>("TowarAutonumeracja"))
            {
                // Return product without changes
                return;
            }

            // Generate and set automatic numbering
            using (var conn = _optimaDbConnectionFactory.CreateCompanyConnection())
            {
                var numerationSchemaFirstPart = _optimaConfiguration.GetValueOrDefault<string>("TowarAutonumeracjaSchematCzlon1");
                // Only the value ean selects EAN-based codes; any other value, including null,
                // goes to the series path, which treats grupa and seria specially.
                switch (numerationSchemaFirstPart)
                {
                    case "ean":
                        await SetNumberFromEan(product, conn,
                            isProductExistQuery: "SELECT 1 FROM CDN.Towary WHERE Twr_Kod = @Code");
                        break;
                    default:
                        await SetNumberFromSeries(product, conn,
                            numerationSchemaFirstPart: numerationSchemaFirstPart,
                            isProductExistQuery: "SELECT 1 FROM CDN.Towary WHERE Twr_Kod = @Code");
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the EAN, generating one when absent, as the product code and fails if a product
        /// with that code exists; the series and number are cleared so the code is not a series
        /// number.
        /// </summary>
        private async Task SetNumberFromEan(ITowar product, IDbConnection connection, string isProductExistQuery)
        {
            // A non-blank EAN is used as it stands; only a blank or whitespace EAN gets a
            // generated one.
            if (string.IsNullOrWhiteSpace(product.EAN))
            {
                string eanProposal = await _optimaMultiEan.GenerateNextEan(product.ID);

                // When generation yields nothing the product keeps its blank EAN and code and no
                // exception is raised, so callers see only the logged warning.
                if (string.IsNullOrEmpty(eanProposal))
                {
                    _logger.LogWarning("Failed to generate EAN for product auto code");
                    return;
                }
                else
                {
                    product.EAN = eanProposal;
                }
            }

            var productCode = product.EAN;

            // Check if product code exists 
            var exists = await connection.QueryFirstOrDefaultAsync<int?>(
                sql: isProductExistQuery,
                param: new { Code = productCode });
            // The query returns a row holding 1 on a match and no row otherwise, so any value
            // means the code is taken.
            if (exists.HasValue)
            {
                _logger.LogWarning("Product code based on EAN already exists: {EAN}", productCode);
                throw new InvalidOperationException($"Product with code {productCode} already exists");
            }

            // With number 0 this product cannot raise the maximum that the series path reads for
            // an empty series.
            product.AutoKodSeria = "";
            product.AutoKodNumer = 0;
            product.Kod = product.EAN;
            product.AutoKodWartosc = product.EAN;// we assign the same value to the AutoKodWartosc property because it's used for searching duplicates
        }

        /// <summary>
        /// Finds the first free number above the highest one stored for the product's series and
        /// writes it, formatted and plain, to the product.
        /// </summary>
        private async Task SetNumberFromSeries(
            ITowar product, 
            IDbConnection conn,
            string numerationSchemaFirstPart,
            string isProductExistQuery)
        {
            // Plain D gives no padding, so 7 becomes 7.
            string formatString = "D";

            var numerationSchemaSeries = product.AutoKodSeria;

            var separator = string.Empty;
            if (numerationSchemaFirstPart == "grupa"
                || numerationSchemaFirstPart == "seria")
            {
                // The separator only goes between a non-empty series and the number; with an empty
                // series the code is just the number.
                if (numerationSchemaSeries.Length > 0)
                {
                    separator = _optimaConfiguration.GetValueOrDefault<string>("TowarAutonumeracjaSeparator");
                }
            }

            if (_optimaConfiguration.GetValueOrDefault<string>("TowarAutonumeracjaSchematCzlon2") == "numer_z")
            {
                var amountOfDigits = _optimaConfiguration.GetValueOrDefault<int>("TowarAutonumeracjaIloscCyfr");
                // Zero or a negative count keeps plain D; a count of 5 gives D5, so 42 becomes
                // 00042.
                if (amountOfDigits > 0)
                {
                    formatString = "D" + amountOfDigits;
                }
            }

            // MAX over no matching rows returns a single NULL, so a new series starts at 1 once
            // the null becomes 0.
            var numberOfAssignments = await conn.QueryFirstOrDefaultAsync<int?>(
                sql: "SELECT MAX(Twr_AutoKodNumer) FROM CDN.Towary WHERE Twr_AutoKodSeria = @Series",
                param: new { Series = numerationSchemaSeries });

            var sequenceNumber = numberOfAssignments ?? 0;

            while (true)
            {
                ++sequenceNumber;

                var sequenceNumberString = separator + sequenceNumber.ToString(formatString);

                // Codes are capped at 50 characters by cutting the series from its end: a
                // 48-character series with separator - and number 007 gives 52, so two characters
                // are cut, leaving 46 plus 4. The shortened series is kept for later passes of the
                // loop.
                if (numerationSchemaSeries.Length + sequenceNumberString.Length > 50)
                {
                    var charactersToRemove = numerationSchemaSeries.Length + sequenceNumberString.Length - 50;

                    numerationSchemaSeries = numerationSchemaSeries.Substring(0, numerationSchemaSeries.Length - charactersToRemove);
                }

                var productCode = numerationSchemaSeries + separator + sequenceNumber.ToString(formatString);

                var exists = await conn.QueryFirstOrDefaultAsync<int?>(
                    sql: isProductExistQuery,
                    param: new { Code = productCode.ToUpper() });
                if (exists.HasValue)
                {
                    // Unlike the EAN path, a taken code is not an error; the loop simply tries the
                    // next number.
                    continue;
                }

                // Only the formatted number and the plain number are written here.
                product.AutoKodWartoscKodSkrot = sequenceNumber.ToString(formatString);
                product.AutoKodNumer = sequenceNumber;

                break;
            }
        }
    }
}
