// Stands in for the OCR library's (MeltalixOCR) position item: where a value was read on the
// scanned page. VAT lines of the program keep a reference to it; nothing reads it yet.
namespace MeltalixOCR.DaneFaktury.HelperItems
{
    public class PositionItem
    {
    }
}
