namespace Ksef.Logic
{
    /// <summary>
    /// Which of a company's invoices to take from KSeF: those it bought (as buyer) or sold (as
    /// seller).
    /// </summary>
    public enum TypFakturyKsef
    {
        Zakupowe,
        Sprzedazowe
    }
}
