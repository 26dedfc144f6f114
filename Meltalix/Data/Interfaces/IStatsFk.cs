using Meltalix.Data.Items;
using System;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// Statistics read from an accounting program.
    /// </summary>
    public interface IStatsFk
    {
        /// <summary>
        /// Payroll counts of the company (database) for the month of dt.
        /// </summary>
        KadryIloscPracUmowItem GetKadryStat(string firma, DateTime dt, bool withZeroweEtaty = false);
    }
}
