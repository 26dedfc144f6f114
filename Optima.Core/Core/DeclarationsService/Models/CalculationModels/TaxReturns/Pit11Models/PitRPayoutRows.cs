using System;

namespace Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models
{
    /// <summary>
    /// Object representing PIT-R row
    /// </summary>
    public class PitRPayoutRows
    {
        /// <summary>
        /// Month
        /// </summary>
        public int Month { get; set; }
        /// <summary>
        /// Number of an appropriate PozycjaR in PIT-R
        /// </summary>
        public PositionOnPitRType PositionOnPitR { get; set; }
        /// <summary>
        /// Value of earning
        /// </summary>
        public decimal Value { get; set; }
        /// <summary>
        /// Costs
        /// </summary>
        public decimal Costs { get; set; }
        /// <summary>
        /// Tax advance
        /// </summary>
        public decimal TaxAdvance { get; set; }
    }
}
