namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    /// <summary>
    /// How a document's prices are given (TrN_TypNB / TypNB): 1 net, 2 gross.
    /// </summary>
    public static class KSeFPriceConsts
    {
        public const int NET = 1;
        public const int GROSS = 2;
    }
}
