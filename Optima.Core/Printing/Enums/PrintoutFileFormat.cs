/*
 * Output file formats; Rtf is implicitly 2, and the default value 0 names no member.
 */
namespace Optima.Printing.Enums
{
    public enum PrintoutFileFormat
    {
        Pdf = 1,
        Rtf
    }
}
