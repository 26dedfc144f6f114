/*
 * Builds one monthly sales invoice per customer marked for automatic invoicing, then passes the
 * accepted invoices to the accounting program's invoice creator. GenerateInvoices must run first.
 * It stores the run parameters, the stats source and the billing-period start that AddOneInvoice,
 * the lookup helpers and AddToFK read later. Each invoice collects lines from the monthly payment
 * (flat or range price plus extra documents over a limit), payroll counts, overdue interest and
 * logged extra services. An invoice is kept in InvoicesList only if it has lines and no matching
 * sale already exists. A failure for one customer is logged and reported, and the loop goes on.
 */
using Common.Core.Interfaces;
using Common.Core.Items;
using Common.Enums;
using Common.FK.Core;
using Common.Functions;
using Faktobot.Logic.Items;
using Fk.Core.Interfaces;
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Faktobot.Logic
{
    public class FaktobotAutoWorker
    {
        /// <summary>
        /// Result of the last GenerateInvoices run; it is cleared at the start of each run, so
        /// earlier results are discarded.
        /// </summary>
        public List<RejestrVatItem> InvoicesList { get; private set; } = new List<RejestrVatItem>();

        private FaktobotAutoWorkerParams param;
        private readonly IContextApp contextApp;
        private DateTime start;
        private readonly CennikAutoFakturyConfig cennikConf;
        private IStatsFk statsFk;

        /// <summary>
        /// Annual interest rate in percent. The constructor overwrites this initializer with
        /// PobierzWysokoscOdsetkek, which returns 0 when no interest type is configured.
        /// </summary>
        private readonly decimal odsetkiStawka = 11.25M;

        public FaktobotAutoWorker(IContextApp contextApp)
        {
            this.contextApp = contextApp;
            var config = ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.FaktobotCennik, contextApp.DbSession);
            // An empty stored value gives default settings, where every item's Select is false, so
            // none of the Select-gated lines are added.
            cennikConf = !string.IsNullOrEmpty(config) ? Serialization.JsonStringToObject<CennikAutoFakturyConfig>(config) : new CennikAutoFakturyConfig();
            // Must run after cennikConf is assigned, because the rate is chosen from
            // cennikConf.Odsetki.
            odsetkiStawka = PobierzWysokoscOdsetkek();
        }

        public void GenerateInvoices(IProgress<ProgressItem> progress, object obj, ILoggerDialog pd)
        {
            InvoicesList.Clear();
            param = (FaktobotAutoWorkerParams)obj;
            // statsFk and start are shared fields read by the per-customer steps, so they are set
            // before the loop.
            statsFk = StatsMain.InitStats(param.Program);
            var customers = contextApp.DbSession.Query<Kontrahenci>().Where(x => x.WystawiajFakturyAuto == true).ToList();
            pd.SetMaxValue(customers.Count);
            // start is the first day of the billing month. Monthly payments are matched on it,
            // while payroll payments and payroll statistics use the month before.
            start = CustomDateTime.FirstMonthDay(param.OkresFvat);

            for (int i = 0; i < customers.Count; i++)
            {
                try
                {
                    // i is passed only so progress reports can use i + 1 as their position.
                    AddOneInvoice(customers[i], progress, i);
                }
                catch (Exception e)
                {
                    var ex = e.GetRootException();
                    contextApp.AddLogEx("FaktobotAutoWorker=>GenerateInvoices", ex);
                    progress.Report(new ProgressItem() { Message = "Błąd: " + ex.Message, Value = i + 1 });
                }
            }
            pd.EndTask();
        }

        private void AddOneInvoice(Kontrahenci k, IProgress<ProgressItem> progress, int i)
        {
            if (string.IsNullOrEmpty(k.FaktobotKntAkronim))
            {
                progress.Report(new ProgressItem() { Message = "Brak przypisanego akronimu dla klienta " + k.OptimaLogin, Value = i + 1 });
                return;
            }

            // Because of this check, the FirstOrDefault lookup for item.Kontrahent below finds a
            // customer.
            if (!param.Program.KontrahenciList.Any(x => x.Akronim == k.FaktobotKntAkronim))
            {
                progress.Report(new ProgressItem() { Message = "Brak klienta z akronimem : " + k.FaktobotKntAkronim, Value = i + 1 });
                return;
            }

            // Reloads the customer from the database so its payments and logged activities reflect
            // the current state.
            contextApp.DbSession.Refresh(k);
            var item = new RejestrVatItem
            {
                DataOperacji = param.DataWystawienia,
                Termin = param.TerminPlatnosci,
                DefDokumentu = new DefDokumentuFk(){Symbol = k.DefDokumentuAutoFaktury},
                Kontrahent = param.Program.KontrahenciList.FirstOrDefault(x => x.Akronim == k.FaktobotKntAkronim),
                FormaPlatnosci = param.FormaPlatnosci
            };

            // The customer's own payment form replaces the run-wide one only if the accounting
            // program knows that form.
            if (!string.IsNullOrEmpty(k.FormaPlatnosciAutoFaktury) && param.Program.FormyPlatnosci.Any(a=> a == k.FormaPlatnosciAutoFaktury))
                item.FormaPlatnosci = k.FormaPlatnosciAutoFaktury;

            if(param.MagazynId != null) item.Magazyn = new ValueItem { Id = param.MagazynId };
            
            // A customer with no monthly payment covering start throws here; GenerateInvoices
            // catches it and reports it as an error.
            var platnosc = GetPlatnoscMies(k) ?? throw new Exception("Brak płatności miesięcznej dla klienta " + k.OptimaLogin);
            // Documents are counted only when ranges, a limit or an over-limit price exist.
            // Otherwise int.MaxValue stands in, which GetKwotaZZakresow ignores when there are no
            // ranges.
            int iloscFaktur = int.MaxValue;
            if (platnosc?.Zakresy?.Count > 0 || (platnosc?.LimitFaktur > 0) || (platnosc?.KwotaFvatPonadLimit > 0))
            {
                iloscFaktur = IloscFaktur(k);
            }

            if (platnosc is { Kwota: > 0 } && cennikConf.Podstawowa.Select)
            {
                var symbolCeny = !string.IsNullOrEmpty(k.FaktobotCennikZaFvat) ? k.FaktobotCennikZaFvat : cennikConf.Podstawowa.KodTowarUsluga;
                // With ranges, the base fee depends on the document count; otherwise it is the
                // flat Kwota.
                var kwota = GetKwotaZZakresow(iloscFaktur, platnosc);

                item.Pozycje.Add(new PozycjaRejestruItem()
                {
                    Netto = kwota,
                    Ilosc = 1,
                    NazwaTowaruUslugi = symbolCeny
                });
            }

            // This step checks only the counts and prices and does not read
            // FakturyPonadLimit.Select.
            PoliczFvatPonadLimit(iloscFaktur, item, platnosc);
            
            var kadry = GetPlatnoscKadry(k);
            if (kadry != null)
            {
                var baza = param.Program.GetDatabaseName(k.OptimaLogin);
                if (!string.IsNullOrEmpty(baza))
                {
                    // Payroll figures are taken for the month before the billing month;
                    // LiczZeroweEtaty is passed through to the stats query.
                    var kadryStat = statsFk.GetKadryStat(baza, start.AddMonths(-1), cennikConf.LiczZeroweEtaty);
                    if (kadryStat != null)
                    {
                        // Adds one line per employee at the per-employee price; the product is
                        // positive only if both the count and the price are non-zero.
                        if (Convert.ToDecimal(kadryStat.IloscPracownikow) * kadry.KwotaEtat > 0 && cennikConf.ZaEtaty.Select)
                        {
                            item.Pozycje.Add(new PozycjaRejestruItem()
                            {
                                Netto = kadry.KwotaEtat,
                                Ilosc = kadryStat.IloscPracownikow,
                                NazwaTowaruUslugi = cennikConf.ZaEtaty.KodTowarUsluga
                            });
                        }

                        if (Convert.ToDecimal(kadryStat.IloscUmow) * kadry.KwotaZlecenie > 0 && cennikConf.ZaUmowyZleceniaDzielo.Select)
                        {
                            item.Pozycje.Add(new PozycjaRejestruItem()
                            {
                                Netto = kadry.KwotaZlecenie,
                                Ilosc = kadryStat.IloscUmow,
                                NazwaTowaruUslugi = cennikConf.ZaUmowyZleceniaDzielo.KodTowarUsluga
                            });
                        }
                        if (Convert.ToDecimal(kadryStat.Wlasciciele) * kadry.Kwota > 0 && cennikConf.ZaZusPrzedsiebiorcy.Select)
                        {
                            item.Pozycje.Add(new PozycjaRejestruItem()
                            {
                                Netto = kadry.Kwota,
                                Ilosc = kadryStat.Wlasciciele,
                                NazwaTowaruUslugi = cennikConf.ZaZusPrzedsiebiorcy.KodTowarUsluga
                            });
                        }
                    }
                }
            }

            //odsetki
            if (cennikConf.Odsetki.Select && (k.Params?.FaktobotNieLiczOdsetek == false || k.Params?.FaktobotNieLiczOdsetek == null))
            {
                // Overdue items are looked up by the accounting-program customer ID as text.
                PoliczOdsetki(progress, i, item, k, item.Kontrahent.ID.ToString());
            }

            if (cennikConf.UslugiDodatkowe)
                DodajCzynnosciDodatkowe(item, k, param.MiesiacUslDod);

            if (item.Pozycje.Count == 0)
            {
                progress.Report(new ProgressItem { Message = "Brak pozycji do dodania na fakturze u klienta : " + k.OptimaLogin, Value = i + 1 });
                return;
            }

            // A sale with the same issue date, tax number and net total counts as already
            // invoiced, and the customer is skipped.
            if (param.Program.FakturaSprzExist(param.DataWystawienia, k.NIP, item.RazemNetto))
            {
                progress.Report(new ProgressItem { Message = $"Faktura wystawiona dla klienta: {k.OptimaLogin}, z datą {param.DataWystawienia:dd-MM-yyyy} istnieje z programie FK", Value = i + 1 });
                return;
            }

            InvoicesList.Add(item);
            progress.Report(new ProgressItem { Message = "Przeliczono dla : " + k.OptimaLogin, Value = i + 1 });
        }
        
        public void AddToFK(IProgress<ProgressItem> progress, object obj, ILoggerDialog pd)
        {
            // obj is expected to be a list of RejestrVatItem. param.Program comes from the last
            // GenerateInvoices call, so that call must happen first.
            var items = (List<RejestrVatItem>)obj;
            var creator = MainFakturyCreator.InitFakturyCreator(param.Program, contextApp);
            int i=0;
            pd.SetMaxValue(items.Count);
            foreach (var item in items)
            {
                // Items with status None are only reported as OK and are not created again; every
                // other status is sent to the creator.
                if(item.StatusDodania == StatusDodaniarejestruVAT.None)
                    progress.Report(new ProgressItem { Message = "Dokument " + item.NumerDokumentu + " dla klienta " + item.Kontrahent.Nazwa +" ma status OK" , Value = i + 1 });
                else if (creator.Create(item))
                {
                    progress.Report(new ProgressItem { Message = "Dodano fakture: " + item.NumerDokumentu + " dla klienta " + item.Kontrahent.Nazwa, Value = i + 1 });
                }
                else
                {
                    progress.Report(new ProgressItem { Message = "Błąd tworzenia faktury dla klienta " + item.Kontrahent.Nazwa + " - " + creator.Error, Value = i + 1 });
                }
                i++;
            }
            pd.EndTask();
        }

        private PlatnosciKnt GetPlatnoscMies(Kontrahenci k)
        {
            // Picks the first monthly payment whose inclusive DataOd–DataDo range contains start.
            return k.PlatnosciKnt.FirstOrDefault(x => x.DataOd <= start && x.DataDo >= start && x.PlatnoscKntTyp == PlatnoscKntTyp.PodatekMies);
        }

        private PlatnosciKnt GetPlatnoscKadry(Kontrahenci k)
        {
            var dt = start.AddMonths(-1);
            return k.PlatnosciKnt.FirstOrDefault(x => x.DataOd <= dt && x.DataDo >= dt && x.PlatnoscKntTyp == PlatnoscKntTyp.PodatekKadry);
        }

        private int IloscFaktur(Kontrahenci k)
        {
            // The customer's setting chooses the current or previous month. Purchase documents are
            // always counted, and sales are added when FaktobotLiczSprzedaz is set.
            var dt = k.FaktobotZliczajFakturyZ == FaktobotZliczajFakturyZ.Poprzedni_miesiac ? start.AddMonths(-1) : start;
            int il = param.Program.GetIloscDokByOkres(TypRejestru.Zakupu, dt, k.OptimaLogin);

            if (k.FaktobotLiczSprzedaz) il += param.Program.GetIloscDokByOkres(TypRejestru.Sprzedaz, dt, k.OptimaLogin);

            return il;
        }

        private decimal GetKwotaZZakresow(int iloscFvat, PlatnosciKnt platnosciKnt)
        {
            if (platnosciKnt.Zakresy == null)
                return platnosciKnt.Kwota;

            // Takes the first range with ZakresOd <= count <= ZakresDo. For example, ranges 0–10
            // and 11–30 with 15 documents choose the second. If no range matches, the flat Kwota
            // is used.
            var posz = platnosciKnt.Zakresy.FirstOrDefault(a => a.ZakresOd <= iloscFvat && !(a.ZakresDo < iloscFvat));
            if (posz != null)
            {
                return posz.Kwota.LongToDecimal();
            }
            
            return platnosciKnt.Kwota;
        }

        private void PoliczFvatPonadLimit(int razem, RejestrVatItem item, PlatnosciKnt p)
        {
            if (p == null || razem <= p.LimitFaktur)
                return;
            // Example: limit 50 and 62 documents give a line of quantity 12 at KwotaFvatPonadLimit
            // each.
            var nad = razem - p.LimitFaktur;
            if (nad * p.KwotaFvatPonadLimit > 0)
            {
                item.Pozycje.Add(new PozycjaRejestruItem()
                {
                    Netto = p.KwotaFvatPonadLimit,
                    Ilosc = nad,
                    NazwaTowaruUslugi = cennikConf.FakturyPonadLimit.KodTowarUsluga
                });
            }
        }

        private void DodajCzynnosciDodatkowe(RejestrVatItem item, Kontrahenci k, DateTime start)
        {
            // Months are compared as year-month text. Only activities whose price item is linked
            // to the accounting program (CennikFkId set) are billed.
            var list = k.RejestrCzynnosciKnt.Where(a => a.Okres.ToString("yyyyMM") == start.ToString("yyyyMM") && a.Cennik.CennikFkId.HasValue).ToList();
            if (list.Count == 0)
                return;
            var grped = list.GroupBy(a => a.Cennik);
            foreach (var g in grped)
            {
                // Price items with JednMiary 0 bill the number of entries; others bill the summed
                // CzasTrwania divided by 60.
                var x = g.Key.JednMiary == 0 ? (decimal)g.Count() : g.Sum(x=>x.CzasTrwania)/60;

                item.Pozycje.Add(new PozycjaRejestruItem()
                {
                    Netto = g.Key.Wartosc,
                    Ilosc = x,
                    NazwaTowaruUslugi = g.Key.CennikFkKod
                });
            }
        }

        private void PoliczOdsetki(IProgress<ProgressItem> progress, int i, RejestrVatItem item, Kontrahenci k, string podmiotId)
        {
            // Fetches this customer's overdue schedule entries relative to start; only settlements
            // with positive delay add interest.
            var pre = param.Program.GetPreliminarzPrzeterminowaneByPodmiot(param.Program.Firma.NazwaProgramFK, start, podmiotId);
            decimal suma = 0;
            foreach (var p in pre)
            {
                var rozl = p.Rozliczenia.Where(a => a.DniZwloki > 0);
                foreach (var r in rozl)
                {
                    suma += CalcOdsetki(r.Kwota, r.DniZwloki);
                }
            }
            if (suma == 0)
                return;

            // Sums below the run minimum produce no line and are only reported.
            if(suma >= param.OdsetkiKwotaMin)            
                item.Pozycje.Add(new PozycjaRejestruItem()
                {
                    Netto = Math.Round(suma, 2),
                    Ilosc = 1,
                    NazwaTowaruUslugi = cennikConf.Odsetki.KodTowarUsluga
                });            
            else            
                progress.Report(new ProgressItem() { Message = $"Zbyt mała wartość odsetek u klienta : {k.OptimaLogin} : {Math.Round(suma, 2)}", Value = i + 1 });            
        }

        public decimal CalcOdsetki(decimal kwota, int dniOpoznienia) {           
            // Simple interest on a 365-day year. Example: 1000 at 11.25% for 30 days gives 1000 ×
            // 0.1125 × 30 / 365 ≈ 9.25.
            return kwota * (odsetkiStawka / 100) * (Convert.ToDecimal(dniOpoznienia) /365);
        }

        private decimal PobierzWysokoscOdsetkek()
        {
            if (cennikConf.Odsetki.TypOdsetek == null) return 0;
            // The stored int is cast to FaktobotTypOdsetek; values outside the two cases give a
            // rate of 0.
            switch ((FaktobotTypOdsetek)(int)cennikConf.Odsetki.TypOdsetek)
            {
                case FaktobotTypOdsetek.nieprawo_art20a_przepisy_obecne:
                    return 11.25M;
                case FaktobotTypOdsetek.umowna_art481_przepisy_obecne:
                    return 15.75M;
            }
            return 0;
        }
    }
}
