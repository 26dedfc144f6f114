namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    /// <summary>
    /// Correction kinds (TrN_Korekta / Korekta) that change how a line's unit price is worked out.
    /// Quantity and NetValue are the quantity and value corrections of <see cref="CorrectionType"/>;
    /// no code of the document names the other three, so they carry numbers of their own.
    /// </summary>
    public static class DocumentCorrectionType
    {
        public const int Quantity = (int)CorrectionType.QuantityCorrection;
        public const int NetValue = (int)CorrectionType.ValueCorrection;
        public const int QuantityAndValue = 9;
        public const int GrossUnitPrice = 10;
        public const int NetUnitPrice = 11;
    }
}
