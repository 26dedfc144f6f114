using Common.Enums;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.Insert.Classes;
using Fk.Insert.DB.V180;
using Meltalix.Data.Interfaces;
using System;
using System.Linq;

namespace Fk.Insert.Creators
{
    /// <summary>
    /// Posts a VAT register entry (RejestrVatInsertItem) to InsERT GT, with the totals of its
    /// lines. The register must be one of the program's registers of the entry's kind.
    /// </summary>
    public class RejestrVatInsertCretor : RejestrFkCretorCore<InsertClass, RejestrVatInsertItem>, ICreatorItem
    {
        public RejestrVatInsertCretor(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            var obj = (RejestrVatInsertItem)add_object;
            try
            {
                bool zakup = obj.TypRejestru == TypRejestru.Zakupu;
                if ((zakup ? ProgramFK.EwidencjeZakup : ProgramFK.EwidencjeSprzedaz).All(e => e.ID != obj.EwidencjaID))
                    throw new Exception(string.Format("Ewidencja {0} nie jest ewidencją {1}", obj.EwidencjaID, zakup ? "zakupu" : "sprzedaży"));
                var e = ProgramFK.Baza.Zapisz(new vat__EwidVAT
                {
                    ev_EwidencjaId = obj.EwidencjaID,
                    ev_NrDokumentu = obj.NumerDokumentu,
                    ev_KontrahentId = obj.Kontrahent.ID,
                    ev_DataWystawienia = obj.DataWystawienia.Value,
                    ev_Opis = obj.Opis,
                    ev_Netto = obj.RazemNetto,
                    ev_KwotaVAT = obj.RazemVat,
                    ev_Brutto = obj.RazemBrutto
                });
                obj.ID = e.ev_Id;
                IdFk = e.ev_Id.ToString();
                ReturnObject = obj;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return false;
            }
        }
    }
}
