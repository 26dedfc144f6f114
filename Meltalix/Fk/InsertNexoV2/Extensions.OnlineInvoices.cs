/*
 * Builds a sales VAT register entry for Nexo from an online invoice and its contractor.
 * CreateRvatNexo copies dates, number and description, then resolves currency, register and
 * category against lists held by the InsertNexoV2Class program. It adds JPK codes through
 * AddKodJpk and turns the invoice's VAT lines into one position per rate, returning the unsaved
 * entry.
 */
using Fk.InsertNexo.ApiItems;
using Meltalix.DB.Model;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Linq;

namespace Fk.InsertNexoV2
{
    public static partial class Extensions
    {
       
        public static IAddedObject CreateRvatNexo(this FakturyOnline f, IProgramFKClass program, Meltalix.Data.Items.KontrahentItem k, ImportParams importParam)
        {
            // The cast throws InvalidCastException unless program is an InsertNexoV2Class; every
            // lookup list and rate helper below comes from it.
            var nexo = (InsertNexoV2Class)program;


            var r = new RejestrVatInsertNexoItem()
            {
                DataOtrzymania = f.DataSprzedazy.Value,
                DataWystawienia = f.DataWystawienia.Value,
                DataZakDost = f.DataSprzedazy.Value,
                Edit = false,
                WplywNaRozliczenieVat = true,
                NumerDokumentu = f.Numer,
                TypRejestru = Common.Enums.TypRejestru.Sprzedaz,
                Kontrahent =  k,
                Opis=importParam.Opis
            };
            if (f.Waluta != "PLN" && !string.IsNullOrEmpty(f.Waluta))
            {
                var w = nexo.Waluty.FirstOrDefault(a => (a.Value).ToString() == f.Waluta);
                if (w != null)
                {
                    r.Waluta = w;
                    if (f.WalutaKurs.HasValue)
                        r.KursWaluty = f.WalutaKurs.Value;
                }
            }

            if (importParam.RejestrId.HasValue)
                r.Rejestr = nexo.RejestryVatSprzedazy.FirstOrDefault(a => Convert.ToInt32(a.ID) == importParam.RejestrId);
            if (importParam.KategoriaId.HasValue)
                r.Transakcja = nexo.TransakcjeSprzedazy.FirstOrDefault(a => Convert.ToInt32(a.ID) == importParam.KategoriaId);
            if(f.DataWystawienia.HasValue)
                r.MiesiacOdliczenia = f.DataWystawienia;
            AddKodJpk(r, program, f.KodyGTU, f.ProceduryVat);
            var isPLN = string.IsNullOrEmpty(f.Waluta) || f.Waluta.ToUpper().Equals("PLN");
            // Lines at the same rate are summed, e.g. net 100 and 50 at one rate give a single
            // position with net 150. Amounts come from the foreign-currency columns unless the
            // currency is empty or PLN.
            foreach (var v in f.PozycjeVatOnline.GroupBy(a => a.StawkaVat))
            {
                var wartoscNetto = isPLN ? v.Sum(a => a.WartoscNetto.Value) : v.Sum(a => a.WartoscNettoWaluta.Value);
                var wartoscBrutto = isPLN ? v.Sum(a => a.WartoscBrutto.Value) : v.Sum(a => a.WartoscBruttoWaluta.Value);
                var wartoscVat = isPLN ? v.Sum(a => a.WartoscVat.Value) : v.Sum(a => a.WartoscVatWaluta.Value);
                var pozycja = new PozycjaVatInsertNexo(program, Common.Enums.TypRejestru.Sprzedaz, nexo.NazwyStawekVat);
                pozycja.Init(wartoscNetto, wartoscVat, wartoscBrutto, nexo.StawkaVatBySymbol(v.Key.Value).ID);

                r.Pozycje.Add(pozycja);
            }
            return r;

        }

        private static void AddKodJpk (RejestrVatInsertNexoItem rvat, IProgramFKClass program , params string[] list)
        {
            foreach (var l in list)
            {
                // Pobiera kod GTU
                if (!string.IsNullOrEmpty(l))
                {
                    // One string may carry several codes separated by '|'; parts the program
                    // cannot resolve to a JPK code are skipped.
                    var t = l.Split('|');
                    foreach (var p in t)
                    {
                        var kodJPK = program.GetKodJpkPanelOnline(p);
                        if (kodJPK != null)
                        {
                            rvat.KodyJpkVat.Add(kodJPK);
                        }
                    }
                }
            }
        }
    }
}
