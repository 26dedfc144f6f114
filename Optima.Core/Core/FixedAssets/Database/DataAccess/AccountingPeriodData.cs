using System;

namespace Optima.Core.FixedAssets.Database.DataAccess
{
    /// <summary>
    /// A row of CDN.OkresyObrach as AccountingPeriodDataService reads it.
    /// </summary>
    public class AccountingPeriodData
    {
        public int OObId { get; set; }
        public string Symbol { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Length { get; set; }
    }
}
