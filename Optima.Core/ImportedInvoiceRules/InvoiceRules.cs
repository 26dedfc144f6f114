using Optima.Core.KSeF.Imports.Dto;

namespace ImportedInvoiceRules;

internal static class InvoiceRules
{
    /// <summary>
    /// True when an imported invoice goes to the sales register (RegisterType.Sales).
    /// </summary>
    public static bool OutputIsSalesRegister(int registerType)
    {
        return registerType == (int)RegisterType.Sales;
    }
}
