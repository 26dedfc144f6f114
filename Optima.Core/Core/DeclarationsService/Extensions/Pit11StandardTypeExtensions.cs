/*
 * Sorts a payroll component's standard type into PIT-11 groups. Each extension method compares the
 * given StandardowyTypSkladnikaEnum value with its own fixed list of Constants.Pit11StandardTypes
 * values and returns true on any match, false otherwise. The methods share no state and can be
 * called in any order. A value absent from every list gets false from all of them until it is
 * added here.
 */
using CDNPlcfg;

namespace Optima.Core.DeclarationsService.Extensions
{
    public static class Pit11StandardTypeExtensions
    {
        /// <summary>
        /// Three under-26 social-insurance constants, one of them the contract variant; any other
        /// value, including other social-tax constants, returns false.
        /// </summary>
        public static bool IsSocialTaxUnder26AgeType(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.SocialTaxExemptUnder26 ||
                    standardType == Constants.Pit11StandardTypes.SocialTaxUnder26 ||
                    standardType == Constants.Pit11StandardTypes.SocialTaxExemptUnder26ForContract;
        }

        /// <summary>
        /// ContractIncomeRetirementAge is not in this list, so it returns false here and true from
        /// IsRetirementType.
        /// </summary>
        public static bool IsContractType(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.ContractExemptArt21Pt148 ||
                   standardType == Constants.Pit11StandardTypes.ContractIncome ||
                   standardType == Constants.Pit11StandardTypes.ContractIncome26Under;
        }

        /// <summary>
        /// Only these three constants count, so a value not listed returns false even if its name
        /// suggests employment income.
        /// </summary>
        public static bool IsEmploymentIncomeType(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.EmploymentExemptArt21Pt148 ||
                    standardType == Constants.Pit11StandardTypes.EmploymentIncome26Under ||
                    standardType == Constants.Pit11StandardTypes.EmploymentIncome26UnderKup50;
        }

        public static bool IsRetirementType(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.RetirementIncome ||
                   standardType == Constants.Pit11StandardTypes.RetirementIncomeKup50 ||
                   standardType == Constants.Pit11StandardTypes.ContractIncomeRetirementAge;
        }

        /// <summary>
        /// The only four-member group; MaternityBenefitExemptArt21Pt148 belongs here, while the
        /// maternity variants for points 152 to 154 are matched by IsArt21Pts152To154Type.
        /// </summary>
        public static bool IsMaternityBenefitType(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.MaternityBenefitIncome ||
                    standardType == Constants.Pit11StandardTypes.MaternityBenefitIncome26Under ||
                    standardType == Constants.Pit11StandardTypes.MaternityBenefitIncomeRetirementAge ||
                    standardType == Constants.Pit11StandardTypes.MaternityBenefitExemptArt21Pt148;
        }

        /// <summary>
        /// Nine constants, one for each of points 152, 153 and 154 under employment, contract and
        /// maternity; listing order does not change the result.
        /// </summary>
        public static bool IsArt21Pts152To154Type(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Employment153 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Employment152 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Employment154 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Contract153 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Contract154 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Contract152 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Maternity153 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Maternity154 ||
                   standardType == Constants.Pit11StandardTypes.ExemptArt21Pts152To154Maternity152;
        }

        public static bool IsSocialTaxStandardType(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.SocialTaxStandardOther ||
                   standardType == Constants.Pit11StandardTypes.SocialTaxExemptPIT;
        }

        /// <summary>
        /// ExemptIncomeEmployment and ExemptIncomeRetirement are not listed in
        /// IsEmploymentIncomeType or IsRetirementType, so those values return true only here.
        /// </summary>
        public static bool IsExemptIncomeType(this StandardowyTypSkladnikaEnum standardType)
        {
            return standardType == Constants.Pit11StandardTypes.ExemptIncomeEmployment ||
                   standardType == Constants.Pit11StandardTypes.ExemptIncomeEmployment26Under ||
                   standardType == Constants.Pit11StandardTypes.ExemptIncomeRetirement;
        }
    }
}
