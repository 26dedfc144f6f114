namespace Common.Enums
{
    /// <summary>
    /// Group of JPK codes offered on a register entry: goods and procedure codes of sales, WNT and
    /// import, of purchase, WNT and import, the document marking, and the sales codes P, ddane, O4.
    /// </summary>
    public enum JpkKodRodzaj
    {
        Sprzedaz_WNT_Import,
        Zakup_WNT_Import,
        Oznaczenie,
        P,
        ddane,
        O4
    }
}
