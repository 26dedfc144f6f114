using System;
using Optima.Core.Trade.Resources;

namespace Optima.Core.Trade.Exceptions
{
    /// <summary>
    /// No free EAN is left in the configured range.
    /// </summary>
    public class EanOutOfBoundsException : Exception
    {
        public EanOutOfBoundsException() : base(TradeResources.Koniec_zakresu)
        {
        }
    }
}
