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
            return type switch
            {
                TypDeklarEnum.TypDeklar_CIT => "CIT",
                TypDeklarEnum.TypDeklar_CIT8 => "CIT-8",
                TypDeklarEnum.TypDeklar_PIT4R => "PIT-4R",
                TypDeklarEnum.CitPd7aInd => "PIT-11",
                TypDeklarEnum.dPIT36_PIT36L => "PIT-36",
                TypDeklarEnum.dUPL_PIT36_PIT36L => "PIT-36L",
                (TypDeklarEnum)120 => "DRA",
                _ => type.ToString()
            };
        }

        public static string GetDeclarationGroupName(this IDeklaracja2 declaration) => declaration.TypDeklar.GetDeclarationGroupName();
    }
}
