/*
 * Builds and saves one VAT register entry in the InsERT nexo Sfera API from an item the caller
 * prepares. The item's header fields, counterparty, currency, JPK codes and booking description go
 * into an entry created by the Sfera VAT-register service, and then its positions go in one of two
 * ways. In simple mode, amounts are grouped onto the default positions, one per VAT rate.
 * Otherwise, each position is added with its own details. After a successful save, the item gets
 * back its stored Id and number and becomes ReturnObject. Any failure is turned into Error
 * instead.
 */
using Common.Enums;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.InsertNexo.ApiItems;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Moria.API;
using InsERT.Moria.EwidencjaVAT;
using InsERT.Moria.Sfera;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Linq;

namespace Fk.InsertNexo.Creators
{
    /// <summary>
    /// Creator for VAT register entries. It works through the ProgramFK and its Sfera session,
    /// which the base class supplies, and reports through the base ReturnObject and Error.
    /// </summary>
    public class RejestrVatInsertNexoCretor : RejestrFkCretorCore<InsertNexoClass, RejestrVatInsertNexoItem>, ICreatorItem
    {
        public RejestrVatInsertNexoCretor(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }


        /// <summary>
        /// The argument must be a RejestrVatInsertNexoItem, and a cast failure outside the try
        /// throws to the caller. Inside the try, every exception, including a failed save, is
        /// caught. It becomes Error, and the method returns false.
        /// </summary>
        public override bool Create(IAddedObject add_object)
        {
            RejestrVatInsertNexoItem rvat = (RejestrVatInsertNexoItem)add_object;

            try
            {
                // All Sfera service objects and their data sets are fetched up front. The lookups
                // below reuse them.
                var ev = base.ProgramFK.Sfera.ZapisyWEwidencjiVAT();
                var ipod = base.ProgramFK.Sfera.Podmioty();
                var ipodd = ipod.Dane;
                var ikategorie = base.ProgramFK.Sfera.KategorieKsiegowe();
                var ikatd = ikategorie.Dane;
                var irejestry = base.ProgramFK.Sfera.RejestryVAT();
                var irejestryd = irejestry.Dane;
                var itransakcje = base.ProgramFK.Sfera.TransakcjeVAT();
                var itransakcjed = itransakcje.Dane;
                var istawkivat = base.ProgramFK.Sfera.StawkiVat();
                var istawkivatd = istawkivat.Dane;

                // Any register type other than Sprzedaz, including Zakupu, is created as a
                // purchase entry.
                TypEwidencjiVAT typ = rvat.TypRejestru == TypRejestru.Sprzedaz ? TypEwidencjiVAT.Sprzedaz : TypEwidencjiVAT.Zakup;

                // The second argument selects the position mode used further down. The using block
                // disposes the entry object even when an exception leaves early.
                using (var evaluator = ev.Utworz(typ, rvat.CzyZapisProsty))
                {
                    evaluator.Dane.NumerDokumentu = rvat.NumerDokumentu;
                    evaluator.Dane.DataWystawienia = (DateTime)rvat.DataWystawienia;
                    evaluator.Dane.DataDokumentu = rvat.DataDokumentu;

                    if (rvat.DataOtrzymania.HasValue)
                        evaluator.Dane.DataSprzedazyOtrzymania = (DateTime)rvat.DataOtrzymania;

                    // For a sale, DataZakDost overwrites DataSprzedazyOtrzymania set just above.
                    // When both dates are given, the delivery-end date wins.
                    if (rvat.TypRejestru == TypRejestru.Zakupu && rvat.DataZakDost.HasValue)
                    {
                        evaluator.Dane.DataZakonczeniaDostawy = (DateTime)rvat.DataZakDost;
                    }
                    else if (rvat.TypRejestru == TypRejestru.Sprzedaz)
                    {
                        if (rvat.DataZakDost.HasValue)
                            evaluator.Dane.DataSprzedazyOtrzymania = (DateTime)rvat.DataZakDost;
                    }

                    evaluator.Dane.WplywaNaRozliczenieVAT = rvat.WplywNaRozliczenieVat;

                    // The counterparty is matched by Id. FirstOrDefault passes null to
                    // UstawPodmiot when no match exists.
                    evaluator.UstawPodmiot(ipodd.Wszystkie().Where(p => p.Id == rvat.Kontrahent.ID).FirstOrDefault());

                    if (rvat.RozrachunekId != null)
                    {
                        // A settlement is linked only when the item carries its Id.
                        var rozrachunek = base.ProgramFK.Sfera.Rozrachunki().Dane.Pierwszy(a => a.Id == rvat.RozrachunekId);
                        evaluator.Dane.Rozrachunek = rozrachunek;
                    }

                    // The additional data is filled only when the entry object exposes it.
                    if (evaluator.Dane.DaneDodatkowe != null)
                    {
                        evaluator.Dane.DaneDodatkowe.WchodziDoProporcjiBazowej = rvat.ProporcjaBazowa;
                        evaluator.Dane.DaneDodatkowe.MiesiacNaliczenia = rvat.MiesiacOdliczenia;

                        if (rvat.Opis != null)
                            evaluator.Dane.DaneDodatkowe.Opis = rvat.Opis;
                        // A missing purchase kind or deduction kind stays null rather than being
                        // converted to a byte.
                        evaluator.Dane.DaneDodatkowe.RodzajZakupu = rvat.RodzajZakupu == null ? null : (byte?)Convert.ToByte(rvat.RodzajZakupu.Wartosc);
                        evaluator.Dane.DaneDodatkowe.RodzajOdliczeniaZakupu = rvat.RodzajOdliczenia == null ? null : (byte?)rvat.RodzajOdliczenia.Wartosc;

                        if (rvat.Rejestr != null)
                        {
                            evaluator.Dane.DaneDodatkowe.Rejestr = irejestryd.Wszystkie().Where(a => a.Id == (int)rvat.Rejestr.ID).FirstOrDefault();
                        }
                        if (rvat.Transakcja != null)
                            evaluator.Dane.DaneDodatkowe.Transakcja = itransakcjed.Wszystkie().Where(a => a.Id == (int)rvat.Transakcja.ID).FirstOrDefault();

                        evaluator.Dane.DaneDodatkowe.CelZakupu = rvat.CelZakupu == null ? null : (byte?)Convert.ToByte(rvat.CelZakupu.Id);
                    }

                    evaluator.Dane.RodzajIdentyfikatoraPodatkowegoPodmiotu = Convert.ToByte(rvat.RodzajIdentyfikatoraPodatkowegoPodmiotu);
                    bool odliczenie = false;
                    // Deduction settings apply only to purchase entries. Their result is recorded
                    // in odliczenie.
                    if (rvat.TypRejestru == TypRejestru.Zakupu)
                    {
                        // Vehicle value 1 skips the deduction settings. Any other value sets them,
                        // and 3 means full VAT deduction for vehicles. A null EkspoatacjaPojazdu
                        // also enters this branch and is treated as no full deduction.
                        if (rvat.EkspoatacjaPojazdu?.Wartosc != 1)
                        {
                            evaluator.Dane.PelneOdliczenieVATPojazdow = rvat.EkspoatacjaPojazdu?.Wartosc == 3;
                            // In this branch, UjecieWKosztach must have a value. A null makes
                            // .Value throw, and that ends as Error.
                            evaluator.Dane.SposobNaliczaniaKwotyDoOdliczenia = Convert.ToByte(rvat.UjecieWKosztach.Value);
                            evaluator.Dane.NieDotyczyPaliwa = rvat.NieDotyczyPaliwa;
                            odliczenie = true;
                        }

                    }
                    // Without a currency the entry is treated as PLN, so positions get rounded
                    // Netto/VAT instead of currency amounts.
                    bool zlotowka = true;
                    if (rvat.Waluta != null)
                    {
                        var walutaINTERAO = base.ProgramFK.Sfera.PodajObiektTypu<InsERT.Moria.Waluty.IWaluty>();
                        // An unknown currency Id gives null here. The Symbol access then throws,
                        // and the catch reports it as Error.
                        evaluator.Dane.Waluta = walutaINTERAO.Dane.Wszystkie().Where(a => a.Id == (Guid)rvat.Waluta.Id).FirstOrDefault();
                        // The symbol comparison ignores case, so "pln" also counts as the złoty.
                        zlotowka = evaluator.Dane.Waluta.Symbol.ToUpper() == "PLN";
                        if (!zlotowka && evaluator.Dane?.DaneDodatkowe != null)
                            evaluator.Dane.DaneDodatkowe.Kurs = rvat.KursWaluty;
                    }
                    if (rvat.TypDokumentuJpk != null)
                        evaluator.Dane.TypDokumentuJPK = Convert.ToByte(rvat.TypDokumentuJpk.Id);

                    // The JPK procedure value is the sum of the selected code Ids. For example,
                    // codes with Ids 1 and 4 give 5. KodyJpkVat must be non-null, because unlike
                    // the groups below it is not null-checked.
                    if (rvat.KodyJpkVat.Count > 0)
                        evaluator.Dane.ProceduraJPK = rvat.KodyJpkVat.Sum(a => a.Id);

                    if (rvat.GrupyAsortymentuJpk != null && rvat.GrupyAsortymentuJpk.Count > 0)
                        evaluator.Dane.GrupaTowarowIUslugJPK = rvat.GrupyAsortymentuJpk.Sum(a => a.Id);

                    if ((rvat.TypRejestru == TypRejestru.Zakupu) &&
                        rvat.EkspoatacjaPojazdu?.Wartosc == 2 &&
                        odliczenie == false)
                    {
                        evaluator.Dane.SposobNaliczaniaKwotyDoOdliczenia = 1;
                    }

                    // Booking description fields are copied only when their Ids are present. This
                    // leaves the entry's defaults otherwise.
                    if (rvat.Ksiegowosc.KategoriaKsiegowaId != null)
                        evaluator.Dane.OpisKsiegowy.KategoriaKsiegowa = ikatd.Pierwszy(x => x.Id == (Guid)rvat.Ksiegowosc.KategoriaKsiegowaId);

                    evaluator.Dane.OpisKsiegowy.Opis = rvat.Ksiegowosc.OpisKsiegowy;

                    if (rvat.Ksiegowosc.TransakcjaVatId != null)
                    {
                        var itr = base.ProgramFK.Sfera.TransakcjeVAT();
                        evaluator.Dane.OpisKsiegowy.TransakcjaVAT = itr.Dane.Pierwszy(x => x.Id == rvat.Ksiegowosc.TransakcjaVatId.Value);
                    }

                    if (rvat.Ksiegowosc.StawkaRyczaltuId != null)
                    {
                        var stawki = base.ProgramFK.Sfera.StawkiRyczaltowe();
                        evaluator.Dane.OpisKsiegowy.StawkaRyczaltowa = stawki.Dane.Pierwszy(x => x.Id == (Guid)rvat.Ksiegowosc.StawkaRyczaltuId);
                    }

                    if (rvat.Ksiegowosc.RodzajZakupuId != null)
                        evaluator.Dane.OpisKsiegowy.RodzajZakupu = rvat.Ksiegowosc.RodzajZakupuId == null ? null : (byte?)rvat.Ksiegowosc.RodzajZakupuId;

                    if (rvat.Ksiegowosc.RodzajOdliczeniaId != null)
                        evaluator.Dane.OpisKsiegowy.TypOdliczenia = rvat.Ksiegowosc.RodzajOdliczeniaId == null ? null : (byte?)rvat.Ksiegowosc.RodzajOdliczeniaId;

                    if (rvat.Ksiegowosc.CelZakupuId != null)
                        evaluator.Dane.OpisKsiegowy.CelZakupu = rvat.Ksiegowosc.CelZakupuId == null ? null : (byte?)rvat.Ksiegowosc.CelZakupuId;

                    // The booking status goes onto the document-to-post object under the booking
                    // description, not onto the description itself.
                    if (rvat.Ksiegowosc.StatusKsiegowyId != null)
                        evaluator.Dane.OpisKsiegowy.DokumentDoKsiegowania.StatusKsiegowy = (byte)rvat.Ksiegowosc.StatusKsiegowyId;

                    if (rvat.CzyZapisProsty)
                    {
                        // Simple mode relies on the default positions created here. There is one
                        // per VAT rate, and each input rate must match exactly one of them.
                        evaluator.UtworzPozycjeDomyslne();

                        // Input positions are grouped by VAT rate, and each group's sums fill the
                        // matching default position.
                        foreach (var poz in rvat.Pozycje.GroupBy(a => a.IDStawkaVat).ToList())
                        {
                            // Single throws when no default position, or more than one, has this
                            // rate.
                            var pozZapisu = evaluator.Dane.Pozycje.Where(p => p.Stawka.Id == (Guid)poz.Key).Single();

                            decimal nettoPoz = poz.Sum(a => a.Netto);
                            decimal vatPoz = poz.Sum(a => a.VAT);

                            if (zlotowka)
                            {
                                // The sums are rounded once per group, with Math.Round's default
                                // to-even midpoint. For example, 100.005 + 50 = 150.005 becomes
                                // 150.00.
                                pozZapisu.Netto = Math.Round(nettoPoz, 2);
                                pozZapisu.VAT = Math.Round(vatPoz, 2);
                            }
                            else
                            {
                                // Adding 0.0000m gives the decimal at least four decimal places.
                                // For example, 12.5 becomes 12.5000. Currency amounts are not
                                // rounded.
                                pozZapisu.NettoWWalucie = nettoPoz + 0.0000m;
                                pozZapisu.VATWWalucie = vatPoz + 0.0000m;
                            }
                        }
                    }
                    else
                    {
                        // Detailed mode adds one new position per input item, in input order.
                        foreach (var poz in rvat.Pozycje)
                        {
                            InsERT.Moria.ModelDanych.PozycjaZapisuWEwidencjiVAT pozycja = new InsERT.Moria.ModelDanych.PozycjaZapisuWEwidencjiVAT();
                            // The position is attached to the entry first and filled afterwards.
                            evaluator.Dane.Pozycje.Add(pozycja);

                            pozycja.Stawka = istawkivatd.Pierwszy(x => x.Id == (Guid)poz.IDStawkaVat);

                            if (zlotowka)
                            {
                                pozycja.Netto = Math.Round(poz.Netto, 2);
                                pozycja.VAT = Math.Round(poz.VAT, 2);
                            }
                            else
                            {
                                pozycja.NettoWWalucie = poz.Netto + 0.0000m;
                                pozycja.VATWWalucie = poz.VAT + 0.0000m;
                            }

                            // Only the first details entry is used, so each position needs at
                            // least one.
                            DaneSzczegolowePozycjiNexo szczegoly = poz.Szczegoly[0];
                            pozycja.DaneDodatkowe.MiesiacNaliczenia = szczegoly.MiesiacOdliczenia;
                            pozycja.DaneDodatkowe.Rejestr = irejestryd.Pierwszy(x => x.Id == szczegoly.RejestrVat);
                            pozycja.DaneDodatkowe.Transakcja = itransakcjed.Pierwszy(x => x.Id == szczegoly.TransackajaVat);
                            pozycja.DaneDodatkowe.WchodziDoProporcjiBazowej = szczegoly.ProporcjaBazowa;
                            // Vehicle value 1 gives a deduction method of 1 on every position. Any
                            // other value, or null, gives 0.
                            pozycja.SposobNaliczaniaKwotyDoOdliczenia = (byte)(rvat.EkspoatacjaPojazdu?.Wartosc == 1 ? 1 : 0);

                            // Purchase kind, goal and deduction kind are copied only for purchase
                            // entries and only when set.
                            if (rvat.TypRejestru == TypRejestru.Zakupu)
                            {
                                if (szczegoly.CelZakupuId != null)
                                    pozycja.DaneDodatkowe.CelZakupu = Convert.ToByte(szczegoly.CelZakupuId);

                                if (szczegoly.RodzajZakupuId != null)
                                    pozycja.DaneDodatkowe.RodzajZakupu = Convert.ToByte(szczegoly.RodzajZakupuId);

                                if (szczegoly.OdliczenieId != null)
                                    pozycja.DaneDodatkowe.RodzajOdliczeniaZakupu = Convert.ToByte(szczegoly.OdliczenieId);
                            }

                            // The rate is set per position only for a foreign currency with a
                            // positive rate.
                            if (!zlotowka && rvat.KursWaluty > 0)
                                pozycja.DaneDodatkowe.Kurs = rvat.KursWaluty;

                            pozycja.DaneDodatkowe.Opis = szczegoly.Opis;

                            // The category description is copied only together with a category.
                            if (poz.KategoriaId != null)
                            {
                                pozycja.OpisKsiegowy.KategoriaKsiegowa = ikatd.Pierwszy(x => x.Id == (Guid)poz.KategoriaId);
                                pozycja.OpisKsiegowy.Opis = poz.KategoriaOpis;
                            }
                        }
                    }

                    evaluator.PobierzKomunikatyBledow();

                    // A failed save throws with the API's error text. The catch below stores that
                    // text in Error.
                    if (!evaluator.Zapisz())
                    {
                        throw new Exception(evaluator.WypiszBledy());
                    }

                    // The Id and number are read back from the saved entry, so the caller sees the
                    // values as stored.
                    rvat.ID = evaluator.Dane.Id;
                    rvat.NumerDokumentu = evaluator.Dane.NumerDokumentu;
                }

                // ReturnObject is set only after a successful save, once the entry object has been
                // disposed.
                base.ReturnObject = rvat;
                return true;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept, and the method returns false.
                base.Error = ex.Message;
                return false;
            }
        }
    }
}
