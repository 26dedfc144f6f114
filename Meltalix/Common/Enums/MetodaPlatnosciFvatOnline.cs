namespace Common.Enums
{
    using System.ComponentModel;

    /// <summary>
    /// Payment method of an online invoice, as the module's grid shows it; the invoice service
    /// gives its number.
    /// </summary>
    public enum MetodaPlatnosciFvatOnline
    {
        [Description("Przelew")]
        Przelew,
        [Description("Gotówka")]
        Gotowka
    }
}
