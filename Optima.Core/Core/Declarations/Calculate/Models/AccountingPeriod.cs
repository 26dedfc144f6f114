using System;

namespace Optima.Core.Declarations.Calculate.Models
{
    /// <summary>
    /// An accounting period of the company (a row of CDN.OkresyObrach).
    /// </summary>
    public class AccountingPeriod
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
