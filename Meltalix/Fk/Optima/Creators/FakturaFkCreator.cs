using CDNBase;
using CDNHeal;
using CDNHlmn;
using CDNTwrb1;
using Common.Enums;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Meltalix.Data.Interfaces;
using Meltalix.Data.ProgramFkItems;
using OP_KASBOLib;
using System;
using System.Linq;

namespace Fk.Optima.Creators
{
    /// <summary>
    /// Issues a sales invoice in the host from a RejestrVatItem: a line a position, each for the
    /// product whose code the position names (NazwaTowaruUslugi), at the product's VAT rate.
    /// </summary>
    public class FakturaFkCreator : FakturaFkCreatorCore<OptimaClass>, ICreatorItem
    {
        public FakturaFkCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        /// <summary>
        /// On success the item gets the invoice's id and number and the status Dodano; a failure
        /// leaves BladDodania with the reason in Error.
        /// </summary>
        public override bool Create(IAddedObject add_object)
        {
            var obj = (RejestrVatItem)add_object;
            try
            {
                var sesja = ProgramFK.CreateAdoSession();
                var dok = (DokumentHaMag)((IAdoCollection)sesja.CreateObject("CDN.DokumentyHaMag", null)).AddNew(null);
                dok.Rodzaj = 302000;
                dok.TypDokumentu = 302;
                // The customer is looked up by ID; a missing one throws, and the catch below marks
                // the item BladDodania.
                dok.Podmiot = ProgramFK.GetKontrahentById<Kontrahent>(obj.Kontrahent.ID) ?? throw new Exception($"Brak kontrahenta {obj.Kontrahent.Akronim} w programie");
                // The issue date falls back to the operation date, then to today. The sale date
                // and the payment term then fall back to the issue date.
                dok.DataWys = obj.DataWystawienia ?? obj.DataOperacji ?? DateTime.Today;
                dok.DataSprzedazy = obj.DataOperacji ?? dok.DataWys;
                dok.Termin = obj.Termin ?? dok.DataWys;
                dok.Opis = obj.Opis;
                dok.PlatnoscDokumentu = new PlatnoscDokumentu { FormaPlatnosci = ProgramFK.GetFormaPlatnosci(obj.FormaPlatnosci) };
                // The product list is read once for all positions. A position matches the first
                // product with an equal code, so duplicate codes resolve to the earliest one.
                var towary = ProgramFK.Obiekty<Towar>("CDN.Towary").ToList();
                foreach (var poz in obj.Pozycje)
                {
                    // An unknown product aborts the invoice before Save, so a partly built
                    // document is never saved.
                    var towar = towary.FirstOrDefault(t => t.Kod == poz.NazwaTowaruUslugi) ?? throw new Exception($"Brak towaru {poz.NazwaTowaruUslugi} w programie");
                    var el = (ElementHaMag)((IAdoCollection)dok.Elementy).AddNew(null);
                    // The count is taken after AddNew, so numbering starts at 1.
                    el.Lp = dok.Elementy.Count;
                    el.TowarNazwa = string.IsNullOrEmpty(towar.Nazwa) ? towar.Kod : towar.Nazwa;
                    el.IloscJM = (double)poz.Ilosc;
                    el.Cena0WD = poz.Netto;
                    el.Stawka = towar.Stawka;
                    el.WartoscNettoWal = Math.Round(poz.Netto * poz.Ilosc, 2);
                    // Example: net 12.34 × 3 = 37.02; at rate 23 the VAT is 8.5146, which rounds
                    // to 8.51, giving gross 45.53.
                    el.WartoscBruttoWal = el.WartoscNettoWal + Math.Round(el.WartoscNettoWal * towar.Stawka / 100, 2, MidpointRounding.AwayFromZero);
                }
                // The total is the sum of the rounded line gross values, not VAT computed on the
                // whole net.
                dok.RazemBruttoWal = dok.Elementy.Cast<ElementHaMag>().Sum(e => e.WartoscBruttoWal);
                dok.KwotaCalkowita = dok.RazemBruttoWal;
                sesja.Save();

                // These are set only after Save has succeeded.
                obj.ID = dok.ID;
                obj.NumerDokumentu = dok.NumerPelny;
                obj.StatusDodania = StatusDodaniarejestruVAT.Dodano;
                IdFk = dok.ID.ToString();
                ReturnObject = obj;
                return true;
            }
            catch (Exception ex)
            {
                context?.AddLogEx("FakturaFkCreator=>Create", ex);
                Error = ErrorText(ex);
                obj.StatusDodania = StatusDodaniarejestruVAT.BladDodania;
                return false;
            }
        }
    }
}
