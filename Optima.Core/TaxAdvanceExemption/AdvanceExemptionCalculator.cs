/*
 * Sends a payout row to the handler that matches its advance exemption type, after optionally
 * summing reduced costs over the report period. SaveAdvanceExemption computes that amount first,
 * and only when useOptionalCosts is true; otherwise it passes 0. It then calls exactly one method
 * on the payout handler, the payout adjuster or the exemption service. Types not listed in the
 * switch do nothing. GetReducedCostsForYear fetches taxpayer data month by month and adds either
 * the configured higher costs value or the base costs value scaled by that month's multiplier.
 */
using System;
using System.Threading.Tasks;
using DeclarationDetailsModels;
using Optima.Core.Abstractions;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11.AdvanceExemptions;
using Pit11.Exemptions;
using Pit11.PayoutAdjustments;
using Pit11Handling;
using Pit11Results;

namespace TaxAdvanceExemption
{
	internal class AdvanceExemptionCalculator : IAdvanceExemptionWriter
	{
		private readonly ITaxpayerDataHelper taxpayerDataHelper;
		private readonly IOptimaConfiguration optimaConfiguration;
		private readonly IPit11PayoutHandler pit11PayoutRowCalculator;
		private readonly IPayoutAdjuster under26IncomeCalculator;
		private readonly IExemptionService retirementAgeIncomeCalculator;

		public AdvanceExemptionCalculator(
			ITaxpayerDataHelper taxpayerDataHelper,
			IOptimaConfiguration optimaConfiguration,
			IPit11PayoutHandler pit11PayoutRowCalculator,
			IPayoutAdjuster under26IncomeCalculator,
			IExemptionService retirementAgeIncomeCalculator
		)
		{
			this.taxpayerDataHelper = taxpayerDataHelper;
			this.optimaConfiguration = optimaConfiguration;
			this.pit11PayoutRowCalculator = pit11PayoutRowCalculator;
			this.under26IncomeCalculator = under26IncomeCalculator;
			this.retirementAgeIncomeCalculator = retirementAgeIncomeCalculator;
		}

		public async Task SaveAdvanceExemption(
		   DeclarationDetailsAdapter inputData,
		   TaxAdvanceExemptionDetailedType advanceExemptionType,
		   Pit11PayoutRow payout,
		   Pit11Flags scanResults,
		   bool useOptionalCosts)
		{
			// Each month costs an awaited taxpayer data lookup, so this step is skipped unless
			// optional costs are used.
			decimal reducedCosts = useOptionalCosts
				? await GetReducedCostsForYear(inputData.GetEmployee().Id, inputData.GetReportPeriod().DateFrom, inputData.GetReportPeriod().DateTo)
				: 0;

			switch (advanceExemptionType)
			{
				case TaxAdvanceExemptionDetailedType.None:
					pit11PayoutRowCalculator.WriteTaxAmounts(inputData, payout, useOptionalCosts, reducedCosts);
					break;

				case TaxAdvanceExemptionDetailedType.Under26WithoutExemption:
					under26IncomeCalculator.ApplyPayoutAmounts(inputData, payout, scanResults, useOptionalCosts, reducedCosts);
					break;

				case TaxAdvanceExemptionDetailedType.Under26WithExemption:
					// This case ignores the scan results and the reduced costs and only resets the
					// payout.
					under26IncomeCalculator.ResetPayout(inputData, payout);
					break;

				case TaxAdvanceExemptionDetailedType.Under26ExemptionLimitExceeded:
					under26IncomeCalculator.AdjustPayoutAmounts(inputData, payout, scanResults, useOptionalCosts, reducedCosts);
					break;

				case TaxAdvanceExemptionDetailedType.RetirementAgeWithoutExemption:
					retirementAgeIncomeCalculator.ApplyScenarioRetirementAgeWithoutExemption(inputData, payout, scanResults, useOptionalCosts, reducedCosts);
					break;

				case TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded:
					await retirementAgeIncomeCalculator.ApplyScenarioRetirementAgeExemptionLimitExceeded(
						inputData, payout, inputData.GetEmployee().Id, scanResults, useOptionalCosts, reducedCosts);
					break;

				// Both types share the save path and pass advanceExemptionType through, so the
				// service can tell them apart.
				case TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption:
				case TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption:
					await retirementAgeIncomeCalculator.SaveExemptionDetail(
						inputData, payout, advanceExemptionType, inputData.GetEmployee().Id);
					break;
			}
		}

		private async Task<decimal> GetReducedCostsForYear(int employeeId, DateTime startDate, DateTime endDate)
		{
			double totalReducedCosts = 0;
			// Months are counted inside the start date's year only. For example, March to May
			// gives numMonths 5 - 3 + 1 = 3. An end month before the start month gives no
			// iterations and a total of 0.
			int year = startDate.Year;
			int startMonth = startDate.Month;
			int numMonths = endDate.Month - startMonth + 1;
			// Both configuration values are read for startDate, not for each month, so one rate
			// applies to the whole period.
			double costsOfEarning = GetCostsOfEarning(startDate);

			for (int month = startMonth; month < startMonth + numMonths; month++)
			{
				// Taxpayer data is looked up as of the last day of each month, in UTC.
				DateTime taxDate = new DateTime(year, month, DateTime.DaysInMonth(year, month), 0, 0, 0, DateTimeKind.Utc);
				var taxpayerData = await taxpayerDataHelper.GetTaxpayerData(employeeId, taxDate);

				double taxDeductibleCostsMultiplier = taxpayerData.TaxDeductibleCostsMultiplier;
				int taxDeductibleCosts = taxpayerData.TaxDeductibleCosts;

				double reducedCosts;
				// For example, with a base value of 250, a month with multiplier 1.0 adds 250, and
				// a month with multiplier 0.5 adds 125.
				if (IsReducedCostsFullApplicable(taxDeductibleCosts, taxDeductibleCostsMultiplier))
				{
					reducedCosts = GetReducedCosts(startDate);
				}
				else
				{
					reducedCosts = costsOfEarning * taxDeductibleCostsMultiplier;
				}
				totalReducedCosts += reducedCosts;
			}

			// The sum is built in double and rounded to two places before it is converted. For
			// example, 750.004 becomes 750.00.
			return (decimal)Math.Round(totalReducedCosts, 2);
		}

		private bool IsReducedCostsFullApplicable(int taxDeductibleCosts, double taxDeductibleCostsMultiplier)
		{
			// The full value applies when the code is 3 or 4. The 0.0001 tolerance compares the
			// double multiplier with 1.25 without relying on exact floating-point equality.
			return taxDeductibleCosts == 3 || taxDeductibleCosts == 4 || Math.Abs(taxDeductibleCostsMultiplier - 1.25d) < 0.0001;
		}

		private double GetCostsOfEarning(DateTime date)
		{
			return optimaConfiguration.GetValueOrDefault<double>("/Program/Płace/Podatki/Koszty uzyskania", date);
		}

		private double GetReducedCosts(DateTime date)
		{
			return optimaConfiguration.GetValueOrDefault<double>("/Program/Płace/Podatki/Koszty uzyskania podwyższone", date);
		}
	}
}
