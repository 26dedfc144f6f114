using System;

namespace Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models
{
    /// <summary>
    /// Object used to check if PIT-R element exists. Necessary if element should come different year than it was payed.
    /// Element will be visible, if number equal or higher than zero. 
    /// </summary>
    public class PitRElementCheck
    {
        /// <summary>
        /// Number of elements in payout report.
        /// </summary>
        public int NumberOfElements { get; set; }
    }
}
