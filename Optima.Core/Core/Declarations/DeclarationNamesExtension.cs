using CDNDeklaracje;

namespace Optima.Core.Declarations
{
    /// <summary>
    /// The name of a declaration's group, as the messages show it.
    /// </summary>
    public static class DeclarationNamesExtension
    {
        public static string GetDeclarationGroupName(this TypDeklarEnum type)
        {
            // Advances and returns share a group name, so TypDeklar_ZaliczkaPIT36 and
            // dPIT36_PIT36L both give "PIT-36". Any other type falls back to its enum name, or to
            // its number when the value has no member.
            return type switch
            {
                TypDeklarEnum.TypDeklar_CIT => "CIT",
                TypDeklarEnum.TypDeklar_CIT8 => "CIT-8",
                TypDeklarEnum.TypDeklar_PIT4R => "PIT-4R",
                TypDeklarEnum.CitPd7aInd => "PIT-11",
                TypDeklarEnum.dPIT36_PIT36L => "PIT-36",
                TypDeklarEnum.dUPL_PIT36_PIT36L => "PIT-36L",
                (TypDeklarEnum)120 => "DRA",
                TypDeklarEnum.TypDeklar_VATUE => "VAT-UE",
                TypDeklarEnum.TypDeklar_VAT27 => "VAT-27",
                TypDeklarEnum.TypDeklar_VAT9M => "VAT-9M",
                TypDeklarEnum.TypDeklar_VAT8 => "VAT-8",
                TypDeklarEnum.TypDeklar_PIT28 => "PIT-28",
                TypDeklarEnum.TypDeklar_PIT8AR => "PIT-8AR",
                TypDeklarEnum.TypDeklar_JPKV7 => "JPK_V7",
                TypDeklarEnum.TypDeklar_ZaliczkaPIT4R => "PIT-4R",
                TypDeklarEnum.TypDeklar_ZaliczkaPIT8AR => "PIT-8AR",
                TypDeklarEnum.TypDeklar_ZaliczkaPIT36 => "PIT-36",
                TypDeklarEnum.TypDeklar_ZaliczkaPIT36L => "PIT-36L",
                TypDeklarEnum.TypDeklar_ZaliczkaPIT28 => "PIT-28",
                _ => type.ToString()
            };
        }

        public static string GetDeclarationGroupName(this IDeklaracja2 declaration) => declaration.TypDeklar.GetDeclarationGroupName();
    }
}
