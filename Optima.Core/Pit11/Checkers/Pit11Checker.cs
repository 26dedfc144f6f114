/*
 * Lookup sets and predicates that sort payout component standard types and social tax codes into
 * the groups used when a PIT-11 is built. Each predicate is a pure membership or equality test
 * over static readonly sets that all instances share, so nothing is mutated and calls can happen
 * in any order. ShouldSkipContributionCalculation is the only test that looks at a whole row: it
 * combines three numeric row fields with the taxable-basis set. Adding a type to
 * TaxableSocialContributionBasisTypes therefore changes both its own predicate and that skip
 * decision.
 */
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using System.Collections.Generic;
using CDNPlcfg;

namespace Pit11.Checkers
{
   internal sealed class Pit11Checker : IPit11Checker
   {
      /// <summary>
      /// Codes in this set are treated as non-benefit codes, and every other code counts as a
      /// benefit. The comparison is an exact ordinal string match, so "1" is not the same code as
      /// "01". Because HashSet.Contains(null) returns false, a null code counts as a benefit code.
      /// </summary>
      private static readonly HashSet<string> NonBenefitSocialTaxCodes = 
         new HashSet<string> { "0", "331", "332", "333", "334", "335", "336", "01", "02" };

      private static readonly HashSet<StandardowyTypSkladnikaEnum> ForeignCurrencySkippedTypes = 
         new HashSet<StandardowyTypSkladnikaEnum>
         {
             StandardowyTypSkladnikaEnum.NagrodaZakladowa,
             StandardowyTypSkladnikaEnum.NagrodaRoczna,
             StandardowyTypSkladnikaEnum.Za8Nadgodzin,
             StandardowyTypSkladnikaEnum.Za16Nadgodzin,
             StandardowyTypSkladnikaEnum.Za18Nadgodzin,
             StandardowyTypSkladnikaEnum.Za24Nadgodziny,
             StandardowyTypSkladnikaEnum.Za32Nadgodziny,
             StandardowyTypSkladnikaEnum.Za40Nadgodzin,
             StandardowyTypSkladnikaEnum.ZasilekNależnyZFP,
             StandardowyTypSkladnikaEnum.ZasilekChoroboweRodzinny,
             StandardowyTypSkladnikaEnum.WynagrodzenieZaSwiadczenieUslugNaRzeczStowarzyszenia,
             StandardowyTypSkladnikaEnum.WynagrodzenieZaSwiadczenieUslugNaRzeczStowarzyszenia_2,
             StandardowyTypSkladnikaEnum.EkwiwalentZaZakupOdziezy,
             StandardowyTypSkladnikaEnum.Inne_603,
             StandardowyTypSkladnikaEnum.Inne_604
         };

      /// <summary>
      /// This set is shared by IsStandardTypeForBasisTaxableSocialContribution and
      /// ShouldSkipContributionCalculation, so any edit here affects both.
      /// </summary>
      private static readonly HashSet<StandardowyTypSkladnikaEnum> TaxableSocialContributionBasisTypes = 
         new HashSet<StandardowyTypSkladnikaEnum>
         {
             StandardowyTypSkladnikaEnum.Inne_15_PodstawaSkladkiSpolecznych,
             StandardowyTypSkladnikaEnum.PrzychodPodlegajacyOpodatkowaniu,
             StandardowyTypSkladnikaEnum.PraceZbiorowe,
             StandardowyTypSkladnikaEnum.PosilkiProfilaktyczneIRegenaracyjne
         };

      private static readonly HashSet<StandardowyTypSkladnikaEnum> OvertimeTypes = 
         new HashSet<StandardowyTypSkladnikaEnum>
         {
             StandardowyTypSkladnikaEnum.WyrownanieChorobowkiZrefundacja,
             StandardowyTypSkladnikaEnum.WyrownanieChorobowkiZrefundacja_XXXII,
             StandardowyTypSkladnikaEnum.WyrownanieChorobowkiZrefundacja_XXXIII
         };

      private static readonly HashSet<StandardowyTypSkladnikaEnum> AdditionalOrTemporaryLeaveTypes = 
         new HashSet<StandardowyTypSkladnikaEnum>
         {
             StandardowyTypSkladnikaEnum.Inne_514,
             StandardowyTypSkladnikaEnum.Inne_516
         };

      private static readonly HashSet<StandardowyTypSkladnikaEnum> TaxBasisTypes = 
         new HashSet<StandardowyTypSkladnikaEnum>
         {
             StandardowyTypSkladnikaEnum.ZasilekWychowawczyPodlegajacyOpodatkowaniu,
             StandardowyTypSkladnikaEnum.ZasilekWychowawczyZwolnionyZPDOF
         };

      /// <summary>
      /// Codes must match exactly: leading zeros, spaces or different text never match.
      /// </summary>
      private static readonly HashSet<string> MaternityBenefitSocialTaxCodes = 
         new HashSet<string>
         {
             "311", "315", "319", "320", "325", "326", "327", "328",
             "337", "338", "339", "340", "341", "342"
         };

      public bool IsSocialTaxCodeForBenefits(string code) => !NonBenefitSocialTaxCodes.Contains(code);

      public bool IsStandardTypeSkippedForForeignCurrency(StandardowyTypSkladnikaEnum standardType) => ForeignCurrencySkippedTypes.Contains(standardType);

      public bool IsStandardTypeForBasisTaxableSocialContribution(StandardowyTypSkladnikaEnum standardType) => TaxableSocialContributionBasisTypes.Contains(standardType);

      public bool IsStandardTypeForOvertime(StandardowyTypSkladnikaEnum standardType) => OvertimeTypes.Contains(standardType);

      public bool IsStandardTypeForAdditionalOrTemporaryLeave(StandardowyTypSkladnikaEnum standardType) => AdditionalOrTemporaryLeaveTypes.Contains(standardType);

      public bool IsStandardTypeForBasisTax(StandardowyTypSkladnikaEnum standardType) => TaxBasisTypes.Contains(standardType);

      public bool IsSocialTaxCodeForMaternityBenefits(string code) => MaternityBenefitSocialTaxCodes.Contains(code);

      /// <summary>
      /// The result is true only when TaxType is 1, both contribution types are 2, and the standard
      /// type is outside the taxable-basis set. For example, such a row with
      /// WynagrodzenieMiesieczne returns true, while the same row with PraceZbiorowe returns false.
      /// </summary>
      public bool ShouldSkipContributionCalculation(Pit11PayoutRow row) => row.TaxType == 1 &&
            row.PayoutHealthContributionType == 2 && row.SocialTaxContributionType == 2 && !TaxableSocialContributionBasisTypes.Contains(row.StandardType);

      /// <summary>
      /// Null or whitespace returns false. ToUpper makes the test case-insensitive, so both "1b"
      /// and "1B" return true.
      /// </summary>
      public bool CheckPitCodeContainsB(string pitCode) => !string.IsNullOrWhiteSpace(pitCode) && pitCode.ToUpper().Contains("B");

      /// <summary>
      /// These four types are compared directly rather than through a set.
      /// </summary>
      public bool IsStandardTypeForBasicSalary(StandardowyTypSkladnikaEnum standardType) => standardType == StandardowyTypSkladnikaEnum.WynagrodzenieMiesieczne ||
             standardType == StandardowyTypSkladnikaEnum.WynagrodzenieGodzinowe ||
             standardType == StandardowyTypSkladnikaEnum.SkladnikWyplatyZUmowZlecen ||
             standardType == StandardowyTypSkladnikaEnum.SkladnikWyplatyZUmowZlecen_XIV;
   }
}
