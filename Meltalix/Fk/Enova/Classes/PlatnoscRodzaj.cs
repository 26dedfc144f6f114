namespace Fk.Enova.Classes
{
    /// <summary>
    /// Whether a payment of a VAT register document is owed by the company or to it.
    /// </summary>
    public enum PlatnoscRodzaj
    {
        Zobowiazania,
        Naleznosci
    }
}
