/*
 * Reads an employee's taxpayer record from the company database for a given date and classifies
 * tax advance exemptions from it. The Dapper query picks the PracEtaty row whose validity range
 * contains the date, and missing rows become an empty Taxpayer rather than null. The
 * classification combines the period, two age checks on the birth date and the exemption type and
 * cause; GetPitExemption reuses the lookup to read only the stored exemption cause.
 */
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxpayerModels;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Optima.Core.DeclarationsService.CalculateInputData.Helpers
{
    public class TaxpayerDataHelper : ITaxpayerDataHelper
    {
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

        public TaxpayerDataHelper(IOptimaDbConnectionFactory optimaDbConnectionFactory)
        {
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
        }

        /// <summary>
        /// Builds a UTC date on the first of the month, passes it through EndOfMonth(false), and
        /// delegates to the date-based overload.
        /// </summary>
        public async Task<Taxpayer> GetTaxpayerData(int employeeId, YearMonth yearMonth)
        {
            DateTime date = new DateTime(yearMonth.Year, yearMonth.Month, 1, 0, 0, 0, DateTimeKind.Utc).EndOfMonth(false);
            return await GetTaxpayerData(employeeId, date);
        }

        public async Task<Taxpayer> GetTaxpayerData(int id, DateTime date)
        {
            // The connection is opened explicitly and disposed when the using block ends, so each
            // call uses its own connection.
            using (IDbConnection connection = _optimaDbConnectionFactory.CreateCompanyConnection())
            {
                connection.Open();

                // TaxpayerType adds one to the stored non-resident value, so 0 becomes 1. When
                // PRE_ZamZamiastMld is above 1 (for example 2), every address column comes from
                // the ZAM set; at 0 or 1 they come from the MLD set. Foreign id number and type
                // are empty strings unless PRE_PODNierezydent is positive.
                var queryBuilderString =
                                        @"SELECT DISTINCT 
                                PRE_PraId Id, 
                                PRE_Kod Abbreviation, 
                                PRE_Imie1 Name, 
                                PRE_Nazwisko LastName, 
                                PRE_DataUr BirthDate, 
                                PRE_PODNierezydent + 1 TaxpayerType,
                                PRE_RodzajDokumentu IdentityDocumentType,
                                PRE_NipE TaxIdentificationNumber, 
                                PRE_Pesel Pesel, 
                                PRE_Paszport Passport, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMKraj, PRE_MLDKraj) Country, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMKodKraju, PRE_MLDKodKraju) CountryCode, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMWojewodztwo, PRE_MLDWojewodztwo) Voivodeship, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMPowiat, PRE_MLDPowiat) County, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMGmina, PRE_MLDGmina) District, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMUlica, PRE_MLDUlica) Street, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMNrDomu, PRE_MLDNrDomu) StreetNumber, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMNrLokalu, PRE_MLDNrLokalu) ApartmentNumber, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMMiasto, PRE_MLDMiasto) City, 
                                IIF(PRE_ZamZamiastMld > 1, PRE_ZAMKodPocztowy, PRE_MLDKodPocztowy) ZipCode,
                                IIF(PRE_PODNierezydent > 0, PRE_PODNipZagraniczny, '') ForeignIdNumber,
                                IIF(PRE_PODNierezydent > 0, CAST(PRE_PODNipZagranicznyRodzaj AS VARCHAR(10)), '') ForeignIdType,
								PRE_PODZwolPIT PitExemption,
								PRE_PODMnoznikKoszty TaxDeductibleCostsMultiplier,
								PRE_PODKosztyTytul TaxDeductibleCosts,
                                PRE_PODProcKosztyUzysk TaxDeductibleCostsPercentage,
                                PRE_Plec Gender,
                                PRE_PODUrzSkarbId TaxOfficeId 
                                FROM CDN.PracEtaty 
                                WHERE PRE_PraId = @id 
                                AND @date BETWEEN PRE_DataOd AND PRE_DataDo ";
                // BETWEEN includes both ends, so a date equal to PRE_DataOd or PRE_DataDo still
                // selects that row.
                var result = await connection.QueryFirstOrDefaultAsync<Taxpayer>(queryBuilderString, new { id, date });
                // No matching row yields a default Taxpayer, so callers see default fields such as
                // a null birth date instead of a null reference.
                return result ?? new Taxpayer();
            }
        }

        /// <summary>
        /// Branches are tried in a fixed order: the period, then under 26, then retirement age,
        /// then the exemption type with its cause. A taxpayer who passes the under-26 check never
        /// reaches the retirement check.
        /// </summary>
        public TaxAdvanceExemptionDetailedType GetTaxAdvanceExemptionType(Taxpayer taxpayer, DateTime dateOfCheck, YearMonth yearMonth, TaxAdvanceExemptionType taxAdvanceExemption, TaxAdvanceExemptionCause taxAdvanceExemptionCause)
        {
            // Year 2019 with month 7 returns None here, while month 8 goes on to the age checks.
            if (yearMonth.Year < 2019 || (yearMonth.Year == 2019 && yearMonth.Month < 8))
            {
                return TaxAdvanceExemptionDetailedType.None;
            }

            if (CheckIsUnder26Age(dateOfCheck, taxpayer.BirthDate))
            {
                switch (taxAdvanceExemption)
                {
                    case TaxAdvanceExemptionType.None:
                        return TaxAdvanceExemptionDetailedType.Under26WithoutExemption;
                    case TaxAdvanceExemptionType.FullExemption:
                        return TaxAdvanceExemptionDetailedType.Under26WithExemption;
                    // Any exemption value other than None and FullExemption is reported as an
                    // exceeded limit for this age group.
                    default:
                        return TaxAdvanceExemptionDetailedType.Under26ExemptionLimitExceeded;
                }
            }
            else if (CheckIsRetirementAge(dateOfCheck, taxpayer.BirthDate, taxpayer.Gender))
            {
                switch (taxAdvanceExemption)
                {
                    case TaxAdvanceExemptionType.None:
                        return TaxAdvanceExemptionDetailedType.RetirementAgeWithoutExemption;
                    case TaxAdvanceExemptionType.ExemptionLimitExceeded:
                        return TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded;
                    case TaxAdvanceExemptionType.FullExemption:
                        return TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption;
                    default:
                        // Unlisted exemption values for retirement age fall back to None instead
                        // of an exceeded limit.
                        return TaxAdvanceExemptionDetailedType.None;
                }
            }
            else if (taxAdvanceExemption == TaxAdvanceExemptionType.FullExemption)
            {
                // Below retirement age, a full exemption with one of these causes is still
                // reported as RetirementAgeWithExemption; any other cause reaches the final None.
                TaxAdvanceExemptionCause[] retirementAgeExemptionCauses =
                {
                    TaxAdvanceExemptionCause.RetireeWithoutPension,
                    TaxAdvanceExemptionCause.HavingFourChildren,
                    TaxAdvanceExemptionCause.ReturningToCountry
                };

                if (retirementAgeExemptionCauses.Contains(taxAdvanceExemptionCause))
                {
                    return TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption;
                }
            }
            else if (taxAdvanceExemption == TaxAdvanceExemptionType.ExemptionLimitExceeded)
            {
                // Unlike the full-exemption list, RetireeWithoutPension is not included, so that
                // cause with an exceeded limit ends as None.
                TaxAdvanceExemptionCause[] specialCaseExemptionCauses =
                {
                    TaxAdvanceExemptionCause.HavingFourChildren,
                    TaxAdvanceExemptionCause.ReturningToCountry
                };

                if (specialCaseExemptionCauses.Contains(taxAdvanceExemptionCause))
                {
                    return TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption;
                }
            }

            return TaxAdvanceExemptionDetailedType.None;
        }

        /// <summary>
        /// Uses the last calendar day of the month at midnight UTC, for example day 29 for month 2
        /// in a leap year. When no row matches, the cast reads the default PitExemption of the
        /// empty Taxpayer.
        /// </summary>
        public async Task<TaxAdvanceExemptionCause> GetPitExemption(int employeeId, int year, int month)
        {
            var date = new DateTime(year, month, DateTime.DaysInMonth(year, month), 0, 0, 0, DateTimeKind.Utc);
            var taxpayer = await GetTaxpayerData(employeeId, date);
            return (TaxAdvanceExemptionCause)taxpayer.PitExemption;
        }

        public bool CheckIsUnder26Age(DateTime referenceDate, DateTime? birthDate)
        {
            // A missing birth date becomes DateTime.MinValue, whose 26th anniversary lies in year
            // 27, so the result is false for any later reference date.
            DateTime validBirthDate = birthDate ?? DateTime.MinValue;
            // Uses greater-or-equal, so on the 26th birthday itself the taxpayer still counts as
            // under 26, and only from the next day does this return false.
            bool isUnder26Age = (validBirthDate.AddYears(26) >= referenceDate);
            return isUnder26Age;
        }

        public bool CheckIsRetirementAge(DateTime referenceDate, DateTime? birthDate, string gender)
        {
            if (birthDate == null)
            {
                return false;
            }
            // Gender "K" in any letter case gives 60 years; any other value, including null, gives
            // 65.
            int retirementAge = string.Equals(gender, "K", StringComparison.OrdinalIgnoreCase) ? 60 : 65;
            // Strictly less than, so on the exact anniversary this is still false, and it turns
            // true from the following day.
            bool isRetirementage = (birthDate.Value.AddYears(retirementAge) < referenceDate);
            return isRetirementage;
        }
    }
}
