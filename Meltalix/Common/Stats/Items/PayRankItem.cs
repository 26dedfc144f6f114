/*
 * Holds the payment-ranking result for one client: its name and tax number, one scored entry per
 * invoice, the summed Rank, and the shared position RankNumber, all filled in by
 * PayRankManager.Execute.
 */
using System;
using System.Collections.Generic;

namespace Common.Stats.Items
{
    public class PayRankItem
    {
        public string KlientFkName { get; set; } = string.Empty;
        public string KlientNip { get; set; } = string.Empty;
        public List<PayRankFvatItem> FvatItems { get; set; } = new List<PayRankFvatItem>();
        public int Rank { get; set; }
        /// <summary>
        /// Dense position after sorting by Rank, so clients with equal Rank get the same number.
        /// </summary>
        public int RankNumber { get; set; }
    }

    public class PayRankFvatItem
    {
        public string FvatNr { get; set; } = string.Empty;
        public DateTime DataWystawienia { get; set; }
        public DateTime TerminPlatnosci { get; set; }
        public DateTime DataRealizacji { get; set; }
        public DateTime? DataZaplaty { get; set; }
        public int RankPkt { get; set; }
    }
}
