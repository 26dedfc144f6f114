using System;
using System.Linq;

namespace Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models
{
    /// <summary>
    /// Object representing PIT-8c row
    /// </summary>
    public class Pit11OthersPayoutRow
    {
        /// <summary>
        /// Number of an appropriate PozycjaPIT8c in PIT-8c
        /// </summary>
        public int PositionOnPit8c { get; set; }
        /// <summary>
        /// Number of an appropriate pozycjaPit in Declaration
        /// </summary>
        public int PositionOnPit11 { get; set; }
        /// <summary>
        /// Value of earning
        /// </summary>
        public decimal Value { get; set; }
        /// <summary>
        /// In other cases than quarantine, this field won't be filled. 
        /// </summary>
        public decimal HealthInsuranceContribution { get; set; }
        /// <summary>
        /// Name of element from Declaration  
        /// </summary>
        public string NameForPit8c { get; set; } = string.Empty;

        /// <summary>
        /// Sets the same defaults the property initialisers already give, so a new row represents
        /// no earning and no position on either form.
        /// </summary>
        public Pit11OthersPayoutRow()
        {
            PositionOnPit8c = 0;
            PositionOnPit11 = 0;
            Value = 0;
            HealthInsuranceContribution = 0;
            // Keeps the name non-null so it can be written to the form without a null check.
            NameForPit8c = string.Empty;
        }   

    }
}
