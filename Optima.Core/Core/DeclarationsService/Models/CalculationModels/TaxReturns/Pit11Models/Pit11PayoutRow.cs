using System;
using System.Collections.Generic;
using System.Linq;
using CDNPlcfg;
using Optima.Core.DeclarationsService.Constants;
using Optima.Core.DeclarationsService.Extensions;

namespace Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models
{
    /// <summary>
    /// Model with data for Pit 11 declarations
    /// Items with following fields in regard to l.p settings in Deklaracje.xml:
    /// PositionOnPit11 > PositionOnPitR > PositionOnPit8b
    /// Only one of the position field must be filled, otherwise, earnings will be counted twice. 
    /// </summary>
    public class Pit11PayoutRow
    {
        /// <summary>
        /// PositionPitId, PositionPitCode and the string members default to empty strings so
        /// consumers can compare or concatenate without null checks.
        /// </summary>
        public int PositionPitId { get; set; }
        /// <summary>
        /// Empty, not null, when the code is not set.
        /// </summary>
        public string PositionPitCode { get; set; } = string.Empty;
        /// <summary>
        /// Earnings with 50% deduction for quick calculation
        /// </summary>
        public decimal Gross50DeductibleExpenses { get; set; }
        /// <summary>
        /// Costs with 50% deduction for quick calculation
        /// </summary>
        public decimal Costs50DeductibleExpenses { get; set; }
        /// <summary>
        /// Revenue with 50% deduction for quick calculation
        /// </summary>
        public decimal Revenue50DeductibleExpenses { get; set; }

        /// <summary>
        /// Number of an appropriate item in PIT-11
        /// </summary>
        public int PositionOnPit11 { get; set; }
        /// <summary>
        /// Number of an appropriate item in PIT-8b
        /// </summary>
        public int PositionOnPit8b { get; set; }
        /// <summary>
        /// Gross earnings
        /// </summary>
        public decimal Value { get; set; }
        /// <summary>
        /// Costs of earnings
        /// KUP - Costs of earning revenue
        /// </summary>
        public decimal Costs { get; set; }
        /// <summary>
        /// Tax advance
        /// </summary>
        public int AdvanceTax { get; set; }
        /// <summary>
        /// Health insurance contribution in amount
        /// </summary>
        public decimal HealthInsuranceContribution { get; set; }
        /// <summary>
        /// Health insurance exempted - amount deferred from HealthInsuranceContribution
        /// </summary>
        public decimal HealthInsuranceContributionExempted { get; set; }
        /// <summary>
        /// Pension and disability insurance contribution in amount
        /// </summary>
        public decimal PensionContribution { get; set; }
        /// <summary>
        /// Pension and disability insurance exempted - amount deferred from PensionContribution
        /// </summary>
        public decimal PensionContributionExempted { get; set; }
        /// <summary>
        /// 0 - earning not subject to tax
        /// 1 - earning taxed
        /// 2 - earning taxed, tax advance not paid
        /// 3 - earning not taxed, tax advance not collected  
        /// </summary>
        public int TaxType { get; set; }
        /// <summary>
        /// Type of earning subject to social insurance
        /// 1 - Contract with obligatory social insurance
        /// 2 - Contract with no social insurance
        /// 3 - Contract of mandate, till 26 years old, other cases
        /// 4 - Contract of mandate, no social insurance
        /// 5 - Payment for member of management board
        /// 6 - Other amounts paid to self-employed persons - Social insurance obligatory
        /// </summary>
        public int SocialTaxContributionType { get; set; }
        /// <summary>
        /// Type of earning subject to health insurance contributions
        /// 1 - Contract with obligatory social insurance
        /// 2 - Contract with voluntary health insurance
        /// 3 - Other amounts paid to self-employed persons - health insurance obligatory
        /// 4 - With HealthInsuranceContributionIsZero==true; health insurance in amount of 0
        /// </summary>
        public int HealthContributionType { get; set; }
        /// <summary>
        /// For type of payout. To be used in list payouts.
        /// </summary>
        public CDNPlcfg.StandardowyTypSkladnikaEnum StandardType { get; set; }
        /// <summary>
        /// 1 - Actual
        /// 2 - Flat-rate
        /// </summary>
        public int CostsType { get; set; }
        /// <summary>
        /// Flag only; no amount is carried for the membership fee on this row.
        /// </summary>
        public bool TradeUnionMembershipFee { get; set; }
        /// <summary>
        /// currency ISO 4217
        /// </summary>
        public string Currency { get; set; } = string.Empty;
        /// <summary>
        /// Number of an appropriate PozycjaR in PIT-R
        /// </summary>
        public int PositionOnPitR { get; set; }
        /// <summary>
        /// Day
        /// </summary>
        public int Day { get; set; }
        /// <summary>
        /// Month
        /// </summary>
        public int Month { get; set; }
        /// <summary>
        /// Year
        /// </summary>
        public int Year { get; set; }
        /// <summary>
        /// Type of exemption from tax advance in PIT-11 
        /// </summary>
        public TaxAdvanceExemptionType AdvanceTaxExempted { get; set; }
        /// <summary>
        /// Cause of exemption from tax advance PIT-11. Combined with AdvanceTaxExempted property.
        /// </summary>
        public TaxAdvanceExemptionCause AdvanceTaxExemptionCause { get; set; }
        /// <summary>
        /// Year of declaration being counted
        /// </summary>
        public int DeclarationYear { get; set; }
        /// <summary>
        /// Month of declaration being counted
        /// </summary>
        public int DeclarationMonth { get; set; }
        /// <summary>
        /// For mapping values from languages
        /// OLD TaxReturnOutputModel -> PayoutComponentType
        /// </summary>
        public string LanguageResourceId { get; set; } = string.Empty;
        /// <summary>
        /// Amount of PitExemptedBasicAmount for month selected during declaration.
        /// </summary>
        public decimal PitExemptedBasicAmount { get; set; }
        /// <summary>
        /// Code of social security from Personal tab, KiZK tile.
        /// </summary>
        public string SocialTaxCode { get; set; } = string.Empty;
        /// <summary>
        /// PIT tile in Salaryman employee card 
        /// </summary>
        public bool PayrollForAbroad { get; set; } = false;
        /// <summary>
        /// PIT tile in Salaryman employee card 
        /// </summary>
        public bool OtherCurrency { get; set; } = false;
        /// <summary>
        /// Changes way of socialtax calculation.
        /// List of calculators/algorithms set in DeclarationsAlgorithmsProcess
        /// </summary>
        public bool PropotionalMethod { get; set; }

        /// <summary>
        /// LI code. Needed for calculating ZUS correct value. Extra field for specific cases.
        /// </summary>
        public int InsuranceTitleCode { get; set; }
    }
}
