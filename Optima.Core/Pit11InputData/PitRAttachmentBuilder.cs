/*
 * Reads one taxpayer's payroll elements for a year from the company database with Dapper and folds
 * them into a PitRDto. GetPitRRows returns sums grouped per month, standard type and declaration
 * position. GetPitRInputData then spreads those sums over twelve monthly slots, splits out the
 * PT16 and PT17 tax-free amounts, and totals costs and tax advances for the year.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.PitRAttachment;

namespace Pit11InputData
{
    internal class PitRAttachmentBuilder : IPitRAttachment
    {
        private readonly IOptimaDbConnectionFactory _companyConnectionFactory;
        /// <summary>
        /// One PitRDto per builder instance; every call fills and returns this same object, adding
        /// Costs and TaxAdvance onto whatever it already holds.
        /// </summary>
        private readonly PitRDto _pitRDto = new PitRDto();

        public PitRAttachmentBuilder(IOptimaDbConnectionFactory companyConnectionFactory)
        {
            _companyConnectionFactory = companyConnectionFactory;
        }

        public async Task<PitRDto> GetPitRInputData(int taxpayerId, int year)
        {
            var rows = await GetPitRRows(taxpayerId, year);

            // With no rows, the DTO is returned without a monthly list being assigned here.
            if (!rows.Any())
            {
                return _pitRDto;
            }

            // Twelve slots, index 0 for month 1 through index 11 for month 12; a Month outside 1
            // to 12 throws when indexed.
            _pitRDto.PaidAmountsToTaxpayer = Enumerable.Range(0, 12).Select(i => new PitRMonthlyAmounts()).ToList();

            foreach (var row in rows)
            {
                // Several rows can share a month, because grouping also splits by type and
                // position, so their values add up. For example, two March rows of 100 and 50
                // leave index 2 with AmountPaid 150; if the 100 row is PT16, TaxfreeAmountPt16
                // also rises by 100.
                _pitRDto.PaidAmountsToTaxpayer[row.Month - 1].AmountPaid += row.Value;

                if (row.PositionOnPitR == PositionOnPitRType.TaxFreeAmountOrTaxAdvancesPT16)
                {
                    _pitRDto.PaidAmountsToTaxpayer[row.Month - 1].TaxfreeAmountPt16 += row.Value;
                }
                else if (row.PositionOnPitR == PositionOnPitRType.TaxFreeAmountOrTaxAdvancesPT17)
                {
                    _pitRDto.PaidAmountsToTaxpayer[row.Month - 1].TaxfreeAmountPt17 += row.Value;
                }

                _pitRDto.Costs += row.Costs;
                _pitRDto.TaxAdvance += row.TaxAdvance;
            }

            return _pitRDto;
        }

        private async Task<IEnumerable<PitRPayoutRows>> GetPitRRows(int taxpayerId, int year)
        {
            // Each row is a sum over its group; Costs adds both cost columns, and Dapper fills
            // PitRPayoutRows properties by these aliases.
            const string query = @"
            SELECT 
                LPL_Miesiac AS Month,
                TWP_PdpId AS PositionPitId,
                PDP_PITR AS PositionOnPitR,
                SUM(WPE_Wartosc) AS Value,
                SUM(WPE_Koszty) + SUM(WPE_Koszty50) AS Costs,
                SUM(WPE_ZalFis) AS TaxAdvance,
                TWP_Standardowy AS StandardType
            FROM CDN.ListyPlac
            JOIN CDN.Wyplaty ON LPL_LplId = WPL_LplId
            JOIN CDN.WypElementy ON WPL_WplId = WPE_WplId
            JOIN CDN.TypWyplata ON WPE_TwpId = TWP_TwpId
            JOIN CDN.PozDeklPIT ON TWP_PdpId = PDP_PdpId
            JOIN CDN.PracKod ON PRA_PraId = WPE_PraId
            WHERE (PDP_PIT11 = 7 OR PDP_PITR > 0)
                AND (TWP_PdpId <> 20 AND TWP_PdpId <> 999)
                AND (WPE_PraId = @taxpayerId OR PRA_ParentId = @taxpayerId)
                AND LPL_Rok = @year
                AND WPL_Tryb NOT IN (1, 2)
            GROUP BY LPL_Miesiac, TWP_Standardowy, TWP_PdpId, PDP_PIT11, PDP_PITR
            ORDER BY PositionPitId";

            // The property names match the @taxpayerId and @year placeholders, which is how Dapper
            // binds them.
            var parameters = new
            {
                taxpayerId,
                year
            };

            // The await sits inside the using block, so the connection is disposed only after the
            // query finishes.
            using (IDbConnection connection = _companyConnectionFactory.CreateCompanyConnection())
            {
                return await connection.QueryAsync<PitRPayoutRows>(query, parameters);
            }
        }
    }
}
