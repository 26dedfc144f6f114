/*
 * Reads an employee's payout lines for the declaration period from the company database with
 * Dapper and maps each grouped row to a model for the processors. LoadPayoutsAsync returns
 * detailed rows with value, costs, advance tax, contributions and exemption data for the main
 * payout processing. LoadOthersPayoutAsync returns per-payout-type totals for the other positions,
 * which are handled separately. Each call opens its own company connection and disposes it when
 * the method ends, so no state is kept between calls besides the connection factory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.DeclarationObject;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

internal sealed class Pit11PayoutsLoader : IPit11PayoutsLoader
{
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

    public Pit11PayoutsLoader(IOptimaDbConnectionFactory optimaDbConnectionFactory)
    {
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
    }

    /// <summary>
    /// Rows cover the employee and any record whose PRA_ParentId points to it, in year
    /// header.YearMonth.Year and within the months of DateFrom to DateTo, ordered by PositionPitId.
    /// </summary>
    public async Task<IReadOnlyList<Pit11PayoutRow>> LoadPayoutsAsync(DeclarationHeader header)
    {
        int employeeId = header.EmployeeId;
        int year = header.YearMonth.Year;
        DateTime periodFrom = header.DateFrom;
        DateTime periodTo = header.DateTo;
        using IDbConnection conn = _optimaDbConnectionFactory.CreateCompanyConnection();

        // Value is the summed element value minus the WPE_SwiadZwol sum, and also minus the
        // WPE_DietaKierowcyFIS sum when WPL_OddelegowanyKierowca is 1; the pension contribution
        // switches to the Opodat columns on the same flag. Grouping by LPL_DataDok and the
        // exemption columns yields one row per document date and exemption setting, so Day, Month
        // and Year all come from that single date.
        const string sql = @"
                SELECT 
                    TWP_PdpId as PositionPitId,
                    PDP_Kod as PositionPitCode,
                    sum(WPE_Brutto50) as Gross50DeductibleExpenses,
                    sum(WPE_Koszty50) as Costs50DeductibleExpenses,
                    sum(WPE_Przychod50) as Revenue50DeductibleExpenses,
                    PDP_Pit11 as PositionOnPit11,
                    PDP_Pit8B as PositionOnPit8b,
                    CASE 
                        WHEN WPL_OddelegowanyKierowca = 1 THEN sum(WPE_Wartosc) - sum(WPE_SwiadZwol) - sum(WPE_DietaKierowcyFIS)
                        ELSE sum(WPE_Wartosc) - sum(WPE_SwiadZwol)
                    END as Value,
                    sum(WPE_Koszty) + sum(WPE_Koszty50) as Costs,
                    sum(WPE_ZalFIS) as AdvanceTax,
                    sum(WPE_SklZdrowPrac) as HealthInsuranceContribution,
                    sum(WPE_SklZdrowPracZwol) as HealthInsuranceContributionExempted,
                    CASE 
                        WHEN WPL_OddelegowanyKierowca = 1 THEN sum(WPE_SklEmerPracOpodat + WPE_SklRentPracOpodat + WPE_SklChorPracOpodat + WPE_SklWypadPrac)
                        ELSE sum(WPE_SklEmerPrac + WPE_SklRentPrac + WPE_SklChorPrac + WPE_SklWypadPrac)
                    END as PensionContribution,
                    sum(WPE_SklEmerPracZwol + WPE_SklRentPracZwol + WPE_SklChorPracZwol) as PensionContributionExempted,
                    max(TWP_RodzajFIS) as TaxType,
                    max(TWP_SklZUS) as SocialTaxContributionType,
                    max(TWP_SklZdrow) as HealthContributionType,
                    TWP_Standardowy as StandardType,
                    TWP_koszty as CostsType,
                    TWP_SkladkaCzlonkowskaZZ as TradeUnionMembershipFee,
                    WPE_Waluta as Currency,
                    PDP_PITR as PositionOnPitR,
                    max(day(LPL_DataDok)) as Day,
                    max(month(LPL_DataDok)) as Month,
                    max(year(LPL_DataDok)) as Year,
                    WPE_ZalFisZwol as AdvanceTaxExempted,
                    WPE_ZalFisZwolPowod as AdvanceTaxExemptionCause,                    
                    max(LPL_Rok) as DeclarationYear,
                    max(LPL_Miesiac) as DeclarationMonth,
                    PDP_ZjeId as LanguageResourceId,
                    PDZ_Kod as SocialTaxCode,
                    sum(WPE_PodstPITZwol) as PitExemptedBasicAmount,
                    max(LPL_Oddelegowani) as PayrollForAbroad,
                    max(LPL_InnaWaluta) as OtherCurrency,
                    WPE_MetodaProp as PropotionalMethod,
                    WPE_TyUb as InsuranceTitleCode
                FROM CDN.ListyPlac
                JOIN CDN.Wyplaty ON LPL_LplId = WPL_LplId
                JOIN CDN.WypElementy ON WPL_WPLId = WPE_WplId
                JOIN CDN.TypWyplata ON WPE_TWPId = TWP_TwpId
                JOIN CDN.PozDeklPIT ON TWP_PdpId = PDP_PdpId
                JOIN CDN.PozDeklZUS ON TWP_PdzId = PDZ_PdzId
                JOIN CDN.PracKod ON PRA_PraId = WPE_PraId
                WHERE 
                    (TWP_SkladkaCzlonkowskaZZ = 1 OR 
                    ((PDP_PIT11 <> 0 OR PDP_PIT8B <> 0) OR (PDP_PIT11 = 7 OR PDP_PITR > 0) AND (TWP_PdpId <> 20 AND TWP_PdpId <> 999))) AND
                    (WPE_PraId = @employeeId OR PRA_ParentId = @employeeId) AND
                    LPL_Rok = @year AND
                    (WPL_Tryb IN (0, 3) AND
                        (LPL_Rok BETWEEN YEAR(CONVERT(datetime, @periodFrom, 120)) AND YEAR(CONVERT(datetime, @periodTo, 120)) AND
                        LPL_Miesiac BETWEEN MONTH(CONVERT(datetime, @periodFrom, 120)) AND MONTH(CONVERT(datetime, @periodTo, 120)))) AND
                    (TWP_SkladkaCzlonkowskaZZ = 1 OR (TWP_PdpId <> 20 AND TWP_PdpId <> 999)) AND
                    WPL_Tryb NOT IN (1, 2) AND
                    (TWP_TypWaluty = 0 OR TWP_TypWaluty = 2 OR (TWP_TypWaluty <> 0 AND TWP_Standardowy <> 0))
                GROUP BY 
                    TWP_Standardowy, TWP_Koszty, TWP_RodzajFIS, TWP_PdpId, PDP_Pit11, PDP_Pit8B, PDP_Kod, WPE_Waluta, 
                    TWP_KosztyProc, WPE_Koszty, PDP_PitR, LPL_DataDok,
                    WPE_ZalFisZwol, WPE_ZalFisZwolPowod, WPE_MetodaProp, PDP_ZjeId, PDZ_Kod, WPL_OddelegowanyKierowca,
                    TWP_SkladkaCzlonkowskaZZ, WPE_TyUb
                ORDER BY PositionPitId";

        // Parameters are bound by name to @employeeId, @year, @periodFrom and @periodTo; the
        // period filter compares the year and the month of each bound separately, e.g. a period
        // from March to May keeps months 3 to 5.
        var result = await conn.QueryAsync<Pit11PayoutRow>(
            sql,
            new
            {
                employeeId = employeeId,
                periodFrom = periodFrom,
                periodTo = periodTo,
                year = year
            });

        // AsList turns the Dapper sequence into a List, which satisfies the IReadOnlyList return
        // type.
        return result.AsList();
    }

    /// <summary>
    /// Rows are grouped only by payout type name, so all elements of one type in the months are
    /// summed into one row, with PitCode and positions taken as maxima. Months come straight from
    /// DateFrom and DateTo without date conversion in SQL.
    /// </summary>
    public async Task<IReadOnlyList<Pit11OthersPayoutRow>> LoadOthersPayoutAsync(DeclarationHeader header)
    {
        int employeeId = header.EmployeeId;
        int year = header.YearMonth.Year;
        int startMonth = header.DateFrom.Month;
        int endMonth = header.DateTo.Month;
        using IDbConnection conn = _optimaDbConnectionFactory.CreateCompanyConnection();
        
        // Selects elements with a PIT-8C position, PIT-11 position 74, 75 or 82, or PDP_PdpId 20
        // or 999, the ids the main query leaves out unless the row is a membership fee.
        const string sql = @"
                SELECT 
                    MAX(PDP_Kod) AS PitCode,
                    MAX(PDP_Pit8C) AS PositionOnPit8c,
                    MAX(PDP_PIT11) AS PositionOnPit11,
                    SUM(WPE_Wartosc) AS Value,
                    SUM(WPE_SklZdrowPrac) AS HealthInsuranceContribution,
                    TWP_Nazwa AS NameForPit8c
                FROM CDN.ListyPlac
                JOIN CDN.Wyplaty ON LPL_LPLId = WPL_LPLId
                JOIN CDN.WypElementy ON WPL_WPLId = WPE_WplId
                JOIN CDN.TypWyplata ON WPE_TWPId = TWP_TWPId
                JOIN CDN.PozDeklPIT ON TWP_PdpId = PDP_PdpId
                JOIN CDN.PracKod ON PRA_PraId = WPE_PraId
                WHERE 
                    (PDP_PIT8C <> 0 OR PDP_PIT11 IN (74, 75, 82) OR PDP_PdpId IN (20, 999))
                    AND (WPE_PraId = @employeeId OR PRA_ParentId = @employeeId)
                    AND LPL_Rok = @year
                    AND LPL_Miesiac BETWEEN @startMonth AND @endMonth
                    AND WPL_Tryb NOT IN (1, 2)
                GROUP BY TWP_Nazwa
                ORDER BY PitCode";

        // The anonymous object's property names match the @ parameters in the SQL.
        var result = await conn.QueryAsync<Pit11OthersPayoutRow>(sql, new
        {
            employeeId,
            year,
            startMonth,
            endMonth
        });

        return result.AsList();
    }
}
