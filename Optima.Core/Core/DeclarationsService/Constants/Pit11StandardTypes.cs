/*
 * Gives members of the CDNPlcfg enum StandardowyTypSkladnikaEnum readable English names for the
 * PIT-11 declaration code, so other code can refer to a standard component type through a field
 * here instead of through the enum member. The class holds no other state, and no call order is
 * needed because the runtime sets the fields once when the type is first used. Since the fields
 * are static readonly rather than const, they cannot be switch case labels or attribute arguments;
 * compare them with == or place them in a collection.
 */
using CDNPlcfg;

namespace Optima.Core.DeclarationsService.Constants
{
    /// <summary>
    /// Stałe standardowych typów składników Optimy dla PIT-11
    /// </summary>
    public static class Pit11StandardTypes
    {
        /// <summary>
        /// SocialTaxExemptUnder26 and SocialTaxExemptUnder26ForContract point at separately named
        /// enum members, so code that must cover both kinds of component has to test both fields.
        /// </summary>
        public static readonly StandardowyTypSkladnikaEnum SocialTaxExemptUnder26 = StandardowyTypSkladnikaEnum.ZwolnSkladkEmerytUbPrzekr26;
        
        public static readonly StandardowyTypSkladnikaEnum SocialTaxUnder26 = StandardowyTypSkladnikaEnum.SkladkiEmerytUbezpPrzekrocz26;
        
        public static readonly StandardowyTypSkladnikaEnum SocialTaxExemptUnder26ForContract = StandardowyTypSkladnikaEnum.ZwolnSkladkEmerytUbPrzekr26Um;
        
        /// <summary>
        /// The Art21Pt148 exemption appears three times, once for contract, employment and
        /// maternity benefit income, each bound to its own enum member.
        /// </summary>
        public static readonly StandardowyTypSkladnikaEnum ContractExemptArt21Pt148 = StandardowyTypSkladnikaEnum.PrzychSwolnZlecUmAutSpWksiega;

        public static readonly StandardowyTypSkladnikaEnum ContractIncome = StandardowyTypSkladnikaEnum.PrzychZUmNKsiegaSpWksieg;

        public static readonly StandardowyTypSkladnikaEnum ContractIncome26Under = StandardowyTypSkladnikaEnum.PrzychZUmNKsiegPrzekrocz26;

        public static readonly StandardowyTypSkladnikaEnum EmploymentExemptArt21Pt148 = StandardowyTypSkladnikaEnum.PrzychCzasSwolnUmPracaSpWksiega;

        public static readonly StandardowyTypSkladnikaEnum EmploymentIncome26Under = StandardowyTypSkladnikaEnum.PrzychPracaNKsiegPrzekrocz26Um;

        /// <summary>
        /// The Kup50 fields come in pairs with the fields named the same without Kup50, such as
        /// EmploymentIncome26Under and RetirementIncome, so a check for one kind of income has to
        /// include both members of the pair.
        /// </summary>
        public static readonly StandardowyTypSkladnikaEnum EmploymentIncome26UnderKup50 = StandardowyTypSkladnikaEnum.PrzychPracaNKsiegPrzekrocz26UmKup50;

        public static readonly StandardowyTypSkladnikaEnum RetirementIncome = StandardowyTypSkladnikaEnum.PrzychPracaNKsiegaEm;

        public static readonly StandardowyTypSkladnikaEnum RetirementIncomeKup50 = StandardowyTypSkladnikaEnum.PrzychPracaNKsiegaEmKup50;

        public static readonly StandardowyTypSkladnikaEnum ContractIncomeRetirementAge = StandardowyTypSkladnikaEnum.PrzychZUmowNKsiegaPrzekroczenie67lat;

        public static readonly StandardowyTypSkladnikaEnum MaternityBenefitIncome = StandardowyTypSkladnikaEnum.PrzychZasilekMacierZWchodzuNKsiega;

        public static readonly StandardowyTypSkladnikaEnum MaternityBenefitIncome26Under = StandardowyTypSkladnikaEnum.PrzychZasilekMacPrzekrocz26Um;

        public static readonly StandardowyTypSkladnikaEnum MaternityBenefitIncomeRetirementAge = StandardowyTypSkladnikaEnum.PrzychZasilekMacPrzekrocz67Lat;

        public static readonly StandardowyTypSkladnikaEnum MaternityBenefitExemptArt21Pt148 = StandardowyTypSkladnikaEnum.PrzychZasilekMacSwolnionyArt21Pt148;

        /// <summary>
        /// Nine fields cover the 152 to 154 exemption for three income sources, with one field per
        /// source and number. Their declaration order differs from group to group, so pick a field
        /// by its name rather than by its position.
        /// </summary>
        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Employment153 = StandardowyTypSkladnikaEnum.PrzychZwolPracaArt21Pkt152Do154Um153;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Employment152 = StandardowyTypSkladnikaEnum.PrzychZwolPracaArt21Pkt152Do154Um152;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Employment154 = StandardowyTypSkladnikaEnum.PrzychZwolPracaArt21Pkt152Do154Um154;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Contract153 = StandardowyTypSkladnikaEnum.PrzychZwolUmowaZlArt21Pkt152Do154Um153;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Contract154 = StandardowyTypSkladnikaEnum.PrzychZwolUmowaZlArt21Pkt152Do154Um154;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Contract152 = StandardowyTypSkladnikaEnum.PrzychZwolUmowaZlArt21Pkt152Do154Um152;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Maternity153 = StandardowyTypSkladnikaEnum.PrzychZwolZasilMacArt21Pkt152Do154Um153;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Maternity154 = StandardowyTypSkladnikaEnum.PrzychZwolZasilMacArt21Pkt152Do154Um154;

        public static readonly StandardowyTypSkladnikaEnum ExemptArt21Pts152To154Maternity152 = StandardowyTypSkladnikaEnum.PrzychZwolZasilMacArt21Pkt152Do154Um152;

        /// <summary>
        /// These two social tax fields sit beside the Under26 ones at the top and bind further enum
        /// members of the same family.
        /// </summary>
        public static readonly StandardowyTypSkladnikaEnum SocialTaxStandardOther = StandardowyTypSkladnikaEnum.SkladkiEmerytUbezpPozostale;

        public static readonly StandardowyTypSkladnikaEnum SocialTaxExemptPIT = StandardowyTypSkladnikaEnum.SkladkiEmTytkRentUbezp;

        /// <summary>
        /// ExemptIncomeEmployment26Under maps to its own member rather than to a flag on
        /// ExemptIncomeEmployment.
        /// </summary>
        public static readonly StandardowyTypSkladnikaEnum ExemptIncomeEmployment = StandardowyTypSkladnikaEnum.PrzychCzasSwolnNUm;

        public static readonly StandardowyTypSkladnikaEnum ExemptIncomeEmployment26Under = StandardowyTypSkladnikaEnum.PrzychCzasSwolnNUm26;

        public static readonly StandardowyTypSkladnikaEnum ExemptIncomeRetirement = StandardowyTypSkladnikaEnum.PrzychCzasSwolnNEm;
    }
}
