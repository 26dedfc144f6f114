/*
 * Contract that turns PIT-11 payout rows, a nullable birth date and a gender into Pit11Flags.
 */
using System;
using System.Collections.Generic;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;

namespace Pit11Calculation
{
    internal interface IPit11Calculator
    {
        Pit11Results.Pit11Flags CalculatePit11(IReadOnlyList<Pit11PayoutRow> payoutRows, DateTime? birthDate, string gender);
    }
}
