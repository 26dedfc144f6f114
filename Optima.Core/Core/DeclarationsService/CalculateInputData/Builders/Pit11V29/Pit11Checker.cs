/*
 * Answers membership questions about payout components for the Pit11 builders. Each public method
 * tests a string code or a StandardowyTypSkladnikaEnum value against one fixed static set or a
 * fixed list of values. The sets are built once per type and never modified, so instances hold no
 * state and the methods can be called in any order. ShouldSkipContributionCalculation is the only
 * method that reads a Pit11PayoutRow. It reuses the basis-taxable social contribution set, so
 * editing that set changes two answers at once.
 */
using CDNPlcfg;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using System.Collections.Generic;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal sealed class Pit11Checker : IPit11Checker
    {
        /// <summary>
        /// The default string comparer is ordinal, so codes must match exactly. "0", "01" and "1"
        /// are all distinct, and no trimming or padding is applied before the lookup.
        /// </summary>
        private static readonly HashSet<string> _socialTaxCodesForBenefits = new()
        {
            "0", "331", "332", "333", "334", "335", "336", "01", "02"
        };

        /// <summary>
        /// Membership is checked by numeric value, so these entries must match the enum's
        /// underlying values.
        /// </summary>
        private static readonly HashSet<StandardowyTypSkladnikaEnum> _standardTypesSkippedForForeignCurrency = new()
        {
            (StandardowyTypSkladnikaEnum)3,
            (StandardowyTypSkladnikaEnum)6,
            (StandardowyTypSkladnikaEnum)7,
            (StandardowyTypSkladnikaEnum)8,
            (StandardowyTypSkladnikaEnum)9,
            (StandardowyTypSkladnikaEnum)10,
            (StandardowyTypSkladnikaEnum)11,
            (StandardowyTypSkladnikaEnum)12,
            (StandardowyTypSkladnikaEnum)505,
            (StandardowyTypSkladnikaEnum)506,
            (StandardowyTypSkladnikaEnum)513,
            (StandardowyTypSkladnikaEnum)601,
            (StandardowyTypSkladnikaEnum)602,
            (StandardowyTypSkladnikaEnum)603,
            (StandardowyTypSkladnikaEnum)604
        };

        /// <summary>
        /// Shared by IsStandardTypeForBasisTaxableSocialContribution and
        /// ShouldSkipContributionCalculation. In the second, membership in this set prevents the
        /// skip.
        /// </summary>
        private static readonly HashSet<StandardowyTypSkladnikaEnum> _standardTypesForBasisTaxableSocialContribution = new()
        {
            StandardowyTypSkladnikaEnum.WynagrodzenieOrazNagrodyEmerytowUmowa,
            StandardowyTypSkladnikaEnum.NagrodaEmerytowUmowa,
            StandardowyTypSkladnikaEnum.MaximumPodstawyWobecPracowników,
            StandardowyTypSkladnikaEnum.MaximumPodstawyWobecUmowOPracę,
        };

        /// <summary>
        /// Holds three standard types, and only IsStandardTypeForOvertime consults it.
        /// </summary>
        private static readonly HashSet<StandardowyTypSkladnikaEnum> _standardTypesForOvertime = new()
        {
            StandardowyTypSkladnikaEnum.GodzinyNadliczbowe,
            StandardowyTypSkladnikaEnum.ZasilekZBezpUlgIPracy,
            StandardowyTypSkladnikaEnum.ZasilekDodatkowyMacierzynski,
        };

        /// <summary>
        /// Holds two standard types, and only IsStandardTypeForAdditionalOrTemporaryLeave consults
        /// it.
        /// </summary>
        private static readonly HashSet<StandardowyTypSkladnikaEnum> _standardTypesForAdditionalOrTemporaryLeave = new()
        {
            StandardowyTypSkladnikaEnum.UrlopDodatkowy,
            StandardowyTypSkladnikaEnum.UrlopBezpłatny
        };

        /// <summary>
        /// Holds two standard types, and only IsStandardTypeForBasisTax consults it.
        /// </summary>
        private static readonly HashSet<StandardowyTypSkladnikaEnum> _standardTypesForBasisTax = new()
        {
            StandardowyTypSkladnikaEnum.WynagrodzenieOtrzymaneWczesniejNizPrzedPrzejsciemNaEmeryture,
            StandardowyTypSkladnikaEnum.WynagrodzenieOtrzymaneWczesnijNizPrzedPrzejsciemNaEmeryture_30zl_57zl
        };

        /// <summary>
        /// Matched exactly, like the benefits code set. A null code makes Contains return false
        /// rather than throw, and unlike IsSocialTaxCodeForBenefits the result here is not negated.
        /// </summary>
        private static readonly HashSet<string> _socialTaxCodesForMaternityBenefits = new()
        {
            "311", "315", "319", "320", "325", "326", "327", "328", "337", "338", "339", "340", "341", "342"
        };

        /// <summary>
        /// The result is negated: true means the code is NOT in the benefits set.
        /// </summary>
        public bool IsSocialTaxCodeForBenefits(string socialTaxCode) => !_socialTaxCodesForBenefits.Contains(socialTaxCode);

        /// <summary>
        /// Because the set was built from casts, a value that has no named enum member can still
        /// match here.
        /// </summary>
        public bool IsStandardTypeSkippedForForeignCurrency(StandardowyTypSkladnikaEnum standardType)
            => _standardTypesSkippedForForeignCurrency.Contains(standardType);

        public bool IsStandardTypeForBasisTaxableSocialContribution(StandardowyTypSkladnikaEnum standardType)
            => _standardTypesForBasisTaxableSocialContribution.Contains(standardType);

        public bool IsStandardTypeForOvertime(StandardowyTypSkladnikaEnum standardType)
            => _standardTypesForOvertime.Contains(standardType);

        public bool IsStandardTypeForAdditionalOrTemporaryLeave(StandardowyTypSkladnikaEnum standardType)
            => _standardTypesForAdditionalOrTemporaryLeave.Contains(standardType);

        public bool IsStandardTypeForBasisTax(StandardowyTypSkladnikaEnum standardType)
            => _standardTypesForBasisTax.Contains(standardType);

        public bool IsSocialTaxCodeForMaternityBenefits(string socialTaxCode) => _socialTaxCodesForMaternityBenefits.Contains(socialTaxCode);

        /// <summary>
        /// Only the row's TaxType, HealthContributionType, SocialTaxContributionType and
        /// StandardType are read. The &amp;&amp; chain stops at the first mismatch, so a row with
        /// TaxType 2 returns false without the set lookup. A null row throws.
        /// </summary>
        public bool ShouldSkipContributionCalculation(Pit11PayoutRow payout)
        {
            // Contributions are skipped only when all three type codes match and the standard type
            // is outside the basis-taxable social contribution set.
            return payout.TaxType == 1 &&
                   payout.HealthContributionType == 2 &&
                   payout.SocialTaxContributionType == 2 &&
                   !_standardTypesForBasisTaxableSocialContribution.Contains(payout.StandardType);
        }

        /// <summary>
        /// The match is case-insensitive and looks anywhere in the code, so "1b" and "AB" both
        /// count; null or blank gives false.
        /// </summary>
        public bool CheckPitCodeContainsB(string positionPitCode) => !string.IsNullOrWhiteSpace(positionPitCode) && positionPitCode.ToUpper().Contains("B");

        /// <summary>
        /// Unlike the other type checks, these four values are compared inline rather than held in
        /// a static set. To add a type, this expression must be edited.
        /// </summary>
        public bool IsStandardTypeForBasicSalary(StandardowyTypSkladnikaEnum type)
            => type == StandardowyTypSkladnikaEnum.Wynagrodzenie ||
               type == StandardowyTypSkladnikaEnum.WynagrodzenieOsobyOtrzymującejSwiadJednoczesnieZEm ||
               type == StandardowyTypSkladnikaEnum.NagrodaEmeryta ||
               type == StandardowyTypSkladnikaEnum.NagrodaRencisty;
    }
}
