using MeltalixOCR.DaneFaktury;
using MeltalixOCR.DaneFaktury.HelperItems;

namespace Common.Functions.Extensions
{
    /// <summary>
    /// Helpers on the VAT lines the OCR read.
    /// </summary>
    public static class NrPozycjiExtensions
    {
        /// <summary>
        /// Where the line was read on the page.
        /// </summary>
        public static PositionItem GetPositionItem(this NrPozycjiClass pozycja)
        {
            return pozycja.Position;
        }
    }
}
