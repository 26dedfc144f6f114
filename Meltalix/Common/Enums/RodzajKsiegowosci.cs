namespace Common.Enums
{
    /// <summary>
    /// How a company keeps its books: full accounts, the revenue and expense book (KPiR) or the
    /// tax-book kept in the KPiR.
    /// </summary>
    public enum RodzajKsiegowosci
    {
        Pelna,
        UproszczonaWKsiedzeKPiR,
        Podatkowa
    }
}
