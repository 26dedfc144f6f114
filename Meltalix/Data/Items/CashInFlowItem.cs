/*
 * Holds one cash amount, Kwota, with its operation date, DataOpe.
 */
using System;

namespace Meltalix.Data.Items
{
    public class CashInFlowItem
    {
        public DateTime DataOpe { set; get; }
        public decimal Kwota { set; get; }
    }
}
