namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A line of a VAT register entry as the entry's totals read it.
    /// </summary>
    public interface IPozycjaRvatItem
    {
        decimal NettoRazem { get; }
        decimal VAT { get; }
        decimal Brutto { get; }
    }
}
