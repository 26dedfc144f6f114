using CDNBase;
using CDNHeal;
using Common.Enums;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Meltalix.Data.Interfaces;
using Meltalix.Data.ProgramFkItems;
using OP_KASBOLib;
using System;

namespace Fk.Optima.Creators
{
    /// <summary>
    /// Posts the payment of a saved VAT register entry (RejestrVatItem) into the host's payment
    /// schedule: a bank/cash event of its gross total, due on its term, a receivable for a sale and
    /// a liability for a purchase, paid already when the entry is marked paid.
    /// </summary>
    public class ZdarzenieKBOptimaCreator : FkCreatorCore<OptimaClass, RejestrVatItem>, ICreatorItem
    {
        public ZdarzenieKBOptimaCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            var obj = (RejestrVatItem)add_object;
            try
            {
                var sesja = ProgramFK.CreateAdoSession();
                var zdarzenie = (ZdarzenieKB)((IAdoCollection)sesja.CreateObject("CDN.ZdarzeniaKB", null)).AddNew(null);
                zdarzenie.Podmiot = ProgramFK.GetKontrahentById<Kontrahent>(obj.Kontrahent.ID) ?? throw new Exception($"Brak kontrahenta {obj.Kontrahent.Akronim} w programie");
                zdarzenie.NumerDokumentu = obj.NumerDokumentu;
                zdarzenie.DataDok = obj.DataWystawienia ?? obj.DataDokumentu ?? DateTime.Today;
                zdarzenie.Termin = obj.Termin ?? zdarzenie.DataDok;
                zdarzenie.Kierunek = obj.TypRejestru == TypRejestru.Zakupu ? -1 : 1;
                zdarzenie.Kwota = obj.RazemBrutto;
                zdarzenie.DokumentID = Math.Max(obj.ID, 0);
                if (obj.CzyZaplacono)
                {
                    zdarzenie.KwotaRoz = zdarzenie.Kwota;
                    zdarzenie.DataRoz = obj.DataZaplaty ?? zdarzenie.DataDok;
                }
                sesja.Save();

                IdFk = zdarzenie.ID.ToString();
                ReturnObject = zdarzenie;
                return true;
            }
            catch (Exception ex)
            {
                context?.AddLogEx("ZdarzenieKBOptimaCreator=>Create", ex);
                Error = ErrorText(ex);
                return false;
            }
        }
    }
}
