using System;
using System.Collections.Generic;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal interface IPit11ScanService
    {
        /// <summary>
        /// The birth date may be null; the gender comes as a raw string.
        /// </summary>
        Pit11ScanResult Scan(IReadOnlyList<Pit11PayoutRow> payouts, DateTime? taxpayerBirthDate, string taxpayerGender);
    }
}
