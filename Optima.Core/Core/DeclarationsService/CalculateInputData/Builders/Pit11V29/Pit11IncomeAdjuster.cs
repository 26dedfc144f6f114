/*
 * Caps the Pit11 exempt revenue amounts at a configured income limit read for the declaration's
 * start date. Any amount above the cap is moved into the matching taxable revenue categories. Each
 * public method works in two stages. First, a lone positive source is capped on its own. Then, if
 * the total still exceeds the limit, the excess is taken from the sources in a fixed order. Each
 * method returns whether any exempt amount remains.
 */
using Optima.Core.Abstractions;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using System;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Implementation of Pit11IncomeAdjuster
    /// </summary>
    internal sealed class Pit11IncomeAdjuster : IPit11IncomeAdjuster
    {
        /// <summary>
        /// Supplies the limit, looked up by the declaration's start date.
        /// </summary>
        private readonly IOptimaConfiguration _optimaConfiguration;

        public Pit11IncomeAdjuster(IOptimaConfiguration optimaConfiguration)
        {
            _optimaConfiguration = optimaConfiguration;
        }

        /// <summary>
        /// Adjusts exempt revenue types (Art 21 Pt 148) against the configured income limit
        /// </summary>
        public bool AdjustArt21Pt148(Pit11TaxReturnInputData inputData)
        {
            decimal limit = (decimal)GetIncomeLimitForUnder26(inputData.DeclarationDataHeader.DateFrom);
            var art21Pt148 = inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148;

            // The amounts are copied into locals and written back afterwards. Because the
            // single-source step acts only when all other sources are zero, at most one of the
            // four calls changes anything.
            decimal employment = art21Pt148.EmploymentAndRelated;
            decimal contract = art21Pt148.ContractAgreements;
            decimal internship = art21Pt148.InternshipsAndApprenticeships;
            decimal maternity = art21Pt148.MaternityBenefits;

            // Try to adjust each source if it's the only one > 0
            AdjustIncomeExcess(ref employment, limit, contract, internship, maternity, 
                excess => inputData.TaxpayerIncome.EmploymentIncome26Under.Revenue += excess);
            
            AdjustIncomeExcess(ref contract, limit, employment, internship, maternity, 
                excess => inputData.TaxpayerIncome.ContractIncome26Under.Revenue += excess);
            
            AdjustIncomeExcess(ref internship, limit, employment, contract, maternity, 
                excess => inputData.TaxpayerIncome.InternshipIncome.Revenue += excess);
            
            AdjustIncomeExcess(ref maternity, limit, employment, contract, internship, 
                excess => inputData.TaxpayerIncome.MaternityBenefitIncome26Under.Revenue += excess);

            // Update fields before total check
            UpdateArt21Pt148(inputData, employment, contract, internship, maternity);

            // Check total and distribute if needed
            decimal employmentBefore = employment, contractBefore = contract, internshipBefore = internship, maternityBefore = maternity;
            // The before-values record how much each source loses. Example: limit 100, employment
            // 70, contract 50 gives a total of 120. The excess of 20 is taken from employment
            // first, so employment becomes 50 and EmploymentIncome26Under.Revenue gains 20.
            if (DistributeExcess(ref employment, ref contract, ref internship, ref maternity, limit))
            {
                 UpdateArt21Pt148(inputData, employment, contract, internship, maternity);
                 inputData.TaxpayerIncome.EmploymentIncome26Under.Revenue += employmentBefore - employment;
                 inputData.TaxpayerIncome.ContractIncome26Under.Revenue += contractBefore - contract;
                 inputData.TaxpayerIncome.InternshipIncome.Revenue += internshipBefore - internship;
                 inputData.TaxpayerIncome.MaternityBenefitIncome26Under.Revenue += maternityBefore - maternity;
            }

            // True when any exempt amount is left after capping.
            return employment > 0 || contract > 0 || internship > 0 || maternity > 0;
        }

        /// <summary>
        /// Adjusts exempt revenue types (Art 21 Pts 152-154) against the configured income limit
        /// </summary>
        public bool AdjustArt21Pts152To154(Pit11TaxReturnInputData inputData, bool isRetired)
        {
             // This applies the same limit as the Art 21 Pt 148 method.
             decimal limit = (decimal)GetIncomeLimitForUnder26(inputData.DeclarationDataHeader.DateFrom);
             var art21Pts152To154 = inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154;

             decimal employment = art21Pts152To154.EmploymentAndRelated;
             decimal contract = art21Pts152To154.ContractAgreements;
             decimal maternity = art21Pts152To154.MaternityBenefits;

             // Try to adjust each source if it's the only one > 0
             AdjustIncomeExcess(ref employment, limit, contract, maternity, 0, 
                excess => 
                {
                    // isRetired selects retirement-age categories instead of the regular ones for
                    // the moved excess.
                    if(!isRetired) inputData.TaxpayerIncome.EmploymentIncome.Revenue += excess;
                    else inputData.TaxpayerIncome.RetirementIncome.Revenue += excess;
                });
            
             AdjustIncomeExcess(ref contract, limit, employment, maternity, 0, 
                 excess => 
                {
                    if(!isRetired) inputData.TaxpayerIncome.ContractIncome.Revenue += excess;
                    else inputData.TaxpayerIncome.ContractIncomeRetirementAge.Revenue += excess;
                });
             
             AdjustIncomeExcess(ref maternity, limit, employment, contract, 0, 
                 excess => 
                 {
                     if(!isRetired) inputData.TaxpayerIncome.MaternityBenefitIncome.Revenue += excess;
                     else inputData.TaxpayerIncome.MaternityBenefitIncomeRetirementAge.Revenue += excess;
                 });

             // The single-source result is saved here, so it is kept even if the total check below
             // finds nothing to distribute.
             UpdateArt21Pts152To154(inputData, employment, contract, maternity);

             // Check total and distribute if needed
             decimal unused = 0;
             decimal employmentBefore = employment, contractBefore = contract, maternityBefore = maternity;
             // The fourth slot stays zero, so only the three real sources are summed and reduced.
             if (DistributeExcess(ref employment, ref contract, ref maternity, ref unused, limit))
             {
                  UpdateArt21Pts152To154(inputData, employment, contract, maternity);
                  var income = inputData.TaxpayerIncome;
                  (isRetired ? income.RetirementIncome : income.EmploymentIncome).Revenue += employmentBefore - employment;
                  (isRetired ? income.ContractIncomeRetirementAge : income.ContractIncome).Revenue += contractBefore - contract;
                  (isRetired ? income.MaternityBenefitIncomeRetirementAge : income.MaternityBenefitIncome).Revenue += maternityBefore - maternity;
             }

             // True when any of the three exempt amounts remains.
             return employment > 0 || contract > 0 || maternity > 0;
        }

        private void UpdateArt21Pt148(Pit11TaxReturnInputData inputData, decimal employment, decimal contract, decimal internship, decimal maternity)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.EmploymentAndRelated = employment;
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.ContractAgreements = contract;
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.InternshipsAndApprenticeships = internship;
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.MaternityBenefits = maternity;
        }

        private void UpdateArt21Pts152To154(Pit11TaxReturnInputData inputData, decimal employment, decimal contract, decimal maternity)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.EmploymentAndRelated = employment;
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.ContractAgreements = contract;
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.MaternityBenefits = maternity;
        }

        /// <summary>
        /// Acts only when primary is the sole positive source and is above the limit. Example:
        /// primary 150, limit 100 sets primary to 100 and passes 50 to applyExcess.
        /// </summary>
        private void AdjustIncomeExcess(ref decimal primary, decimal limit, decimal other1, decimal other2, decimal other3, Action<decimal> applyExcess)
        {
            if (primary > 0 && other1 == 0 && other2 == 0 && other3 == 0)
            {
                if (primary > limit)
                {
                    decimal excess = primary - limit;
                    primary = limit;
                    applyExcess(excess);
                }
            }
        }

        /// <summary>
        /// Reduces the sources in argument order until the excess is used up; earlier sources lose
        /// money first. Returns false and changes nothing when the total is within the limit.
        /// </summary>
        private bool DistributeExcess(ref decimal source1, ref decimal source2, ref decimal source3, ref decimal source4, decimal limit)
        {
            decimal sum = source1 + source2 + source3 + source4;
            if (sum <= limit) return false;

            decimal excess = sum - limit;
            ReduceByExcess(ref source1, ref excess);
            ReduceByExcess(ref source2, ref excess);
            ReduceByExcess(ref source3, ref excess);
            ReduceByExcess(ref source4, ref excess);
            
            return true;
        }

        /// <summary>
        /// Takes as much of the excess as the source holds. Example: source 30, excess 50 gives
        /// source 0 and leaves an excess of 20 for the next source.
        /// </summary>
        private void ReduceByExcess(ref decimal source, ref decimal excess)
        {
            if (source > excess)
            {
                source -= excess;
                excess = 0;
            }
            else
            {
                excess -= source;
                source = 0;
            }
        }

        /// <summary>
        /// Reads the limit setting valid at the given date, as a double.
        /// </summary>
        private double GetIncomeLimitForUnder26(DateTime dateFrom)
        {
            return _optimaConfiguration.GetValueOrDefault<double>("/Program/Płace/Wskaźniki/LimitPrzychodow", dateFrom);
        }
    }
}
