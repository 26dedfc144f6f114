/*
 * Turns a VAT register item into a sales document and saves it. Configuration, warehouse,
 * contractor and payment form are looked up in the Sfera by symbol, id or name. Each position is
 * then added by its assortment symbol, and the totals are recalculated before the payment is
 * added. On a successful save, the status, document number and id are written back to the item,
 * and ReturnObject and IdFk are set. Any exception inside the try becomes a false result, with its
 * message stored in Error and the item marked BladDodania.
 */
using Common.Enums;
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using Meltalix.Data.ProgramFkItems;
using System;
using NHibernate.Mapping;
using System.Linq;
using InsERT.Moria.Sfera;
using Fk.Core.Attributes;
using InsERT.Moria.Klienci;

namespace Fk.InsertNexo.Creators
{
    /// <summary>
    /// The attribute ties this creator to the RvatSale value of TypeRvatStrings.
    /// </summary>
    [FkCreatorCore(NumName = (int)TypeRvatStrings.RvatSale)]
    public class FakturaNexoCreator : Fk.Core.Creators.FakturaFkCreatorCore<InsertNexoClass>, Fk.Core.Interfaces.ICreatorItem
    {
        public FakturaNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            // The cast is outside the try, so an object of another type throws to the caller
            // instead of being reported through Error.
            var item = (RejestrVatItem)add_object;
            try
            {

                var assortments = ProgramFK.Sfera.Asortymenty().Dane;

                var jm = ProgramFK.Sfera.JednostkiMiar();

                var pk = ProgramFK.Sfera.Podmioty();

                var ssfera = ProgramFK.Sfera.StatusyDokumentow();
                var defstat = ssfera.DaneDomyslne;

                var f = ProgramFK.Sfera.FormyPlatnosci();

                var c = ProgramFK.Sfera.Konfiguracje();

                // The configuration chosen by the document definition's symbol is what Utworz uses
                // to create the document.
                var key = c.Dane.Pierwszy(a => a.Symbol == item.DefDokumentu.Symbol);

                var magazyny = ProgramFK.Sfera.Magazyny().Dane;

                // The item's warehouse id is cast to int so it can be compared with the warehouse
                // Id.
                var mag = magazyny.Pierwszy(x => x.Id == (int)item.Magazyn.Id);


                var docs = ProgramFK.Sfera.DokumentySprzedazy();

                InsERT.Moria.ModelDanych.FormaPlatnosci platnosc = null;

                // The payment form is looked up by name only when one is given; otherwise platnosc
                // stays null.
                if (!string.IsNullOrEmpty(item.FormaPlatnosci))
                {
                    platnosc = f.Dane.Pierwszy(a => a.Nazwa == item.FormaPlatnosci);
                }

                using (var doc = docs.Utworz(key))
                {

                    doc.Dane.Magazyn = mag;

                    var par = pk.Dane.Pierwszy(p => p.Id == item.Kontrahent.ID);
                    doc.Dane.Podmiot = par;


                    // The document gets the sold and issued status, and the completion, sale and
                    // entry dates all take the operation date.
                    doc.Dane.StatusDokumentu = defstat.Sprzedaz_WydanoWykonano;
                    doc.Dane.TerminRealizacji = item.DataOperacji.Value;
                    doc.Dane.DataSprzedazy = item.DataOperacji.Value;
                    doc.Dane.DataWprowadzenia = item.DataOperacji.Value;
                  
                    foreach (var pozycja in item.Pozycje)
                    {
                        // First throws when no assortment symbol equals the position's name, so
                        // one unknown product fails the whole document.
                        var assort = assortments.Wszystkie(t => t.Symbol == pozycja.NazwaTowaruUslugi).First();
                        // Each position uses the assortment's sales unit, and its net price before
                        // discount is overwritten with the item's Netto.
                        doc.Pozycje.Dodaj(assort, pozycja.Ilosc, assort.JednostkaSprzedazy).Cena.NettoPrzedRabatem = pozycja.Netto;
                    }
                    // Recalculating here gives KwotaDoZaplaty its value from the positions, which
                    // the deferred payment below relies on.
                    doc.Przelicz();
                 
                    if (platnosc.TypPlatnosci.Odroczony)
                    {
                        // The deferred payment covers the whole amount to pay, and the first
                        // returned payment gets the item's due date.
                        doc.Platnosci.DodajPlatnoscOdroczona(platnosc, doc.Dane.KwotaDoZaplaty).FirstOrDefault().Termin = (DateTime)item.Termin;
                    }
                    else
                    {
                        doc.Platnosci.DodajPlatnoscNatychmiastowa(platnosc).Termin = (DateTime)item.Termin;
                    }



                    if (doc.Zapisz())
                    {
                        item.StatusDodania = StatusDodaniarejestruVAT.Dodano;
                        // The item receives the full signature of the internal number and the new
                        // document id.
                        item.NumerDokumentu = doc.Dane.NumerWewnetrzny.PelnaSygnatura;
                        item.ID = doc.Dane.Id;
                        this.ReturnObject = item;
                        this.IdFk = doc.Dane.Id.ToString();
                    }
                    else
                    {
                        // Save errors are rethrown so the catch stores them in Error.
                        throw new Exception(doc.WypiszBledy());
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
                item.StatusDodania = StatusDodaniarejestruVAT.BladDodania;
                return false;
            }            
        }

    }
}
