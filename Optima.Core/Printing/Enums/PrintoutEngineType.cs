/*
 * Print engine kinds with explicit numeric values; the numbering skips 5 and 8 to 10.
 */
namespace Optima.Printing.Enums
{
    public enum PrintoutEngineType
    {
        Clarion = 0,
        Crystal = 1,
        XML = 2,
        GenRap = 3,
        sPrint = 4,
        Deklaracje = 6,
        Cascade = 7,
        FunkcjaDodatkowaXML = 11,
        FunkcjaDodatkowaSkrypt = 12
    }
}
