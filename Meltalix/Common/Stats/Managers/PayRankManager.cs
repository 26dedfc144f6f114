/*
 * Scores how punctually each client pays. The method clears the previous results and loads the
 * database clients. It matches each client to an FK program contractor through BazaBiuraKod =
 * Akronim. It fetches that contractor's invoices from the start date up to the end of today and
 * gives each invoice points by how early or late it was paid. A client's Rank is 100 plus its
 * invoice points. The list is then sorted descending and numbered densely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Stats.Managers;
using Common.Stats.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Data.Interfaces;
using Common.Functions;

namespace Common.Stats.Managers
{
    public class PayRankManager : StatsManagerCore
    {
        public List<PayRankItem> Items { get; private set; } = new List<PayRankItem>();

        /// <summary>
        /// Wykonanie analizy klienta
        /// </summary>
        public void Execute(IProgramFKClass program, PayRankMiesiaceWstecz payRankMiesiaceWstecz)
        {
            Items.Clear();
            var klienci = Meltalix.DB.DataLoaders.LoadKontrahenci(context.DbSession, true, false);
            // The enum's integer value is used as the number of months to go back from today.
            var dataOd = CustomDateTime.FirstMonthDay(DateTime.Today.AddMonths(-1 * (int)payRankMiesiaceWstecz));
            var dataDo = CustomDateTime.EndDay(DateTime.Today);

            foreach (var klient in klienci)
            {
                // Clients without a code, or without a matching contractor, get no item at all.
                if (string.IsNullOrEmpty(klient.BazaBiuraKod)) continue;

                var kliProgram = program.KontrahenciList.FirstOrDefault(a => a.Akronim == klient.BazaBiuraKod);
                if (kliProgram == null) continue;

                var preliminarz = program.GetPreliminarzByPodmiot(dataOd, dataDo, kliProgram.ID.ToString());
                var payRankItem = new PayRankItem() { KlientNip = klient.NIP, KlientFkName = klient.OptimaLogin };
                // The item is added before scoring, so a client with no invoices in the range
                // keeps Rank 100.
                Items.Add(payRankItem);

                // ocena wg drzewa decyzyjnego
                foreach (var prel in preliminarz)
                {
                    int rankPkt = 0; // wyjściowo klient jest na zerze
                    if (prel.DataZaplaty == null) // jeżeli niezapłacona faktura, to -50
                    {
                        rankPkt -= 50;
                    }
                    else // jezeli mamy datę zapłaty liczymy ile dni spóźnienia, lub jak wyprzedzamy termin płatności
                    {
                        // Whole days from the due date to the payment; negative means early. For
                        // example, paying 7 days early gives -7 and +10 points, and paying 3 days
                        // late gives 3 and -10 points. Unpaid invoices get -50.
                        var zapTermDays = (prel.DataZaplaty.Value - prel.TerminPlatnosci).Days;

                        if (zapTermDays <= -10)
                        {
                            rankPkt += 15;
                        }
                        else if (zapTermDays > -10 && zapTermDays <= -5)
                        {
                            rankPkt += 10;
                        }
                        else if (zapTermDays > -5 && zapTermDays <= 1)
                        {
                            rankPkt += 5;
                        }
                        else if (zapTermDays > 1 && zapTermDays <= 5)
                        {
                            rankPkt -= 10;
                        }
                        else if (zapTermDays > 5 && zapTermDays <= 10)
                        {
                            rankPkt -= 20;
                        }
                        else if (zapTermDays > 10 && zapTermDays <= 20)
                        {
                            rankPkt -= 30;
                        }
                        else if (zapTermDays > 20)
                        {
                            rankPkt -= 50;
                        }
                    }

                    var item = new PayRankFvatItem()
                    {
                        DataWystawienia = prel.DataWystawienia,
                        FvatNr = prel.NumerFaktury,
                        DataZaplaty = prel.DataZaplaty,
                        DataRealizacji = prel.DataRealizacji,
                        TerminPlatnosci = prel.TerminPlatnosci,
                        RankPkt = rankPkt
                    };

                    payRankItem.FvatItems.Add(item);
                }

                // wyznaczenie punktacji klienta
                payRankItem.Rank = 100 + payRankItem.FvatItems.Sum(a => a.RankPkt);
            }

            // pogrupowanie rankingu klientów
            Items = Items.OrderByDescending(a => a.Rank).ToList();
            // Numbering is dense: Ranks 120, 100, 100, 80 get numbers 1, 2, 2, 3. oldRank starts
            // at Int32.MaxValue so the first client gets 1.
            int kolejnosc = 0;
            int oldRank = Int32.MaxValue;
            foreach (var klient in Items)
            {
                if(klient.Rank < oldRank)
                {
                    kolejnosc++;
                    oldRank = klient.Rank;
                }
                klient.RankNumber = kolejnosc;
            }
        }
    }
}
