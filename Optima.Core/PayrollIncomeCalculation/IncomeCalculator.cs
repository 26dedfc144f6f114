/*
 * Computes and caps income figures on a declaration's taxpayer income model through the
 * IDeclarationWriter steps. WriteHeader sets each category's Income from its revenue and cost
 * fields and floors it at zero. WriteSection caps membership fees by year. WriteFooter copies
 * Revenue into Income for categories that carry no costs. WriteFlags blanks alimony or membership
 * fees on request. Every step changes the objects that GetTaxpayerIncome returns in place and
 * returns nothing.
 */
using System;
using DeclarationDetailsModels;
using DeclarationWriting;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace PayrollIncomeCalculation
{
	internal sealed class IncomeCalculator : IDeclarationWriter
	{
		public void WriteHeader(DeclarationDetailsAdapter inputData)
		{
			var taxpayerIncome = inputData.GetTaxpayerIncome();

			CalculateKup50WithExemptIncome(taxpayerIncome.EmploymentIncome);
			CalculateKup50WithExemptIncome(taxpayerIncome.EmploymentIncome26Under);
			CalculateKup50WithExemptIncome(taxpayerIncome.RetirementIncome);
			CalculateCostsWithBaseIncome(taxpayerIncome.PersonalActivityIncome);
			CalculateCostsWithBaseIncome(taxpayerIncome.ContractIncome);
			CalculateCostsWithBaseIncome(taxpayerIncome.ContractIncome26Under);
			CalculateCostsWithBaseIncome(taxpayerIncome.ContractIncomeRetirementAge);
			CalculateKup50WithoutCostIncome(taxpayerIncome.CopyrightIncome);
			CalculateCostsWithBaseIncome(taxpayerIncome.OtherSourcesIncome);
		}

		public void WriteSection(DeclarationDetailsAdapter inputData, int year)
		{
			// A null adapter or a missing income model leaves everything unchanged.
			if (inputData?.GetTaxpayerIncome() == null)
			{
				return;
			}

			decimal membershipFees = inputData.GetTaxpayerIncome().ExemptRevenue.MembershipFees;
			// From 2023 the cap is 840, before that 500. For example, fees of 900 in 2023 become
			// 840, fees of 600 in 2022 become 500, and fees at or below the cap are kept.
			decimal limit = year >= 2023 ? 840m : 500m;

			if (membershipFees > limit)
			{
				inputData.GetTaxpayerIncome().ExemptRevenue.MembershipFees = limit;
			}
		}

		public void WriteFooter(DeclarationDetailsAdapter inputData)
		{
			var taxpayerIncome = inputData.GetTaxpayerIncome();
			taxpayerIncome.MaternityBenefitIncome.Income = taxpayerIncome.MaternityBenefitIncome.Revenue;
			taxpayerIncome.MaternityBenefitIncome26Under.Income = taxpayerIncome.MaternityBenefitIncome26Under.Revenue;
			taxpayerIncome.MaternityBenefitIncomeRetirementAge.Income = taxpayerIncome.MaternityBenefitIncomeRetirementAge.Revenue;
			taxpayerIncome.ForeignPensionIncome.Income = taxpayerIncome.ForeignPensionIncome.Revenue;
			taxpayerIncome.InternshipIncome26Under.Income = taxpayerIncome.InternshipIncome26Under.Revenue;
		}

		public void WriteFlags(DeclarationDetailsAdapter inputData, bool clearAlimony, bool clearMembershipFees)
		{
			if (inputData == null)
			{
				return;
			}

			// Each flag acts on its own, so both values can be blanked in one call.
			if (clearAlimony)
			{
				inputData.SetAlimony("");
			}

			if (clearMembershipFees)
			{
				inputData.SetMembershipFees("");
			}
		}

		/// <summary>
		/// Adds both revenue/cost pairs. For example, Revenue 1000, Costs 250, RevenueKup50 400 and
		/// CostsKup50 200 give 750 + 200 = 950. A negative total is stored as 0.
		/// </summary>
		private static void CalculateKup50WithExemptIncome(Kup50WithBaseAndExemptIncome model)
		{
			decimal income = model.Revenue - model.Costs + (model.RevenueKup50 - model.CostsKup50);
			model.Income = Math.Max(0, income);
		}

		private static void CalculateCostsWithBaseIncome(CostsWithBase model)
		{
			decimal income = model.Revenue - model.Costs;
			model.Income = Math.Max(0, income);
		}

		private static void CalculateKup50WithoutCostIncome(Kup50BaseWithoutCost model)
		{
			// Only the Kup50 pair has costs, so plain Revenue is added in full.
			decimal income = model.Revenue + model.RevenueKup50 - model.CostsKup50;
			model.Income = Math.Max(0, income);
		}
	}
}
