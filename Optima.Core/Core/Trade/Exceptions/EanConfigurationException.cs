using System;
using Optima.Core.Trade.Resources;

namespace Optima.Core.Trade.Exceptions
{
    /// <summary>
    /// The configured EAN type or range cannot give an EAN.
    /// </summary>
    public class EanConfigurationException : Exception
    {
        public EanConfigurationException() : base(TradeResources.Blad_konfiguracji_ean)
        {
        }
    }
}
