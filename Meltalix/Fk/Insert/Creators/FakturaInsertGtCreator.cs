using Common.Enums;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.Insert.DB.V180;
using Meltalix.Data.Interfaces;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Linq;

namespace Fk.Insert.Creators
{
    /// <summary>
    /// Issues a sales invoice in InsERT GT: an entry of the sales register named by Rejestr (the
    /// first one when empty), numbered by the program when it has no number. The payment form
    /// must be one the program knows (its spelling is taken); empty means the program's first.
    /// </summary>
    public class FakturaInsertGtCreator : FakturaFkCreatorCore<InsertClass>, ICreatorItem
    {
        public FakturaInsertGtCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            var obj = (RejestrVatItem)add_object;
            try
            {
                var ewidencja = ProgramFK.EwidencjeSprzedaz.FirstOrDefault(e => string.IsNullOrEmpty(obj.Rejestr) || e.Nazwa == obj.Rejestr)
                    ?? throw new Exception("Brak ewidencji sprzedaży " + obj.Rejestr);
                var forma = string.IsNullOrEmpty(obj.FormaPlatnosci) ? ProgramFK.FormyPlatnosci.FirstOrDefault()
                    : ProgramFK.FormyPlatnosci.FirstOrDefault(f => string.Equals(f, obj.FormaPlatnosci, StringComparison.OrdinalIgnoreCase));
                if (forma == null)
                    throw new Exception("Brak formy płatności " + obj.FormaPlatnosci + " w programie");
                var e = ProgramFK.Baza.Zapisz(new vat__EwidVAT
                {
                    ev_EwidencjaId = ewidencja.ID,
                    ev_NrDokumentu = obj.NumerDokumentu,
                    ev_KontrahentId = obj.Kontrahent.ID,
                    ev_DataWystawienia = (obj.DataWystawienia ?? obj.DataOperacji).Value,
                    ev_Opis = obj.Opis,
                    ev_Netto = obj.RazemNetto,
                    ev_KwotaVAT = obj.RazemVat,
                    ev_Brutto = obj.RazemBrutto,
                    ev_FormaPlatnosci = forma,
                    ev_Termin = obj.Termin
                });
                obj.ID = e.ev_Id;
                obj.NumerDokumentu = e.ev_NrDokumentu;
                obj.StatusDodania = StatusDodaniarejestruVAT.Dodano;
                IdFk = e.ev_Id.ToString();
                ReturnObject = obj;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                obj.StatusDodania = StatusDodaniarejestruVAT.BladDodania;
                return false;
            }
        }
    }
}
