using System.ComponentModel;

namespace Common.Enums
{
    /// <summary>
    /// VAT rate of an online invoice line.
    /// </summary>
    public enum StawkaVatSymbol
    {
        [Description("23%")]
        p23,
        [Description("8%")]
        p8,
        [Description("5%")]
        p5,
        [Description("0%")]
        p0,
        [Description("zw")]
        ZW,
        [Description("np")]
        NA,
        [Description("nieop.")]
        W
    }
}
