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
                // A register that is not among the program's registers of the entry's kind is
                // rejected before anything is written. With no registers of that kind loaded, All
                // is true and every entry fails.
                if ((zakup ? ProgramFK.EwidencjeZakup : ProgramFK.EwidencjeSprzedaz).All(e => e.ID != obj.EwidencjaID))
                    throw new Exception(string.Format("Ewidencja {0} nie jest ewidencją {1}", obj.EwidencjaID, zakup ? "zakupu" : "sprzedaży"));
                // DataWystawienia must have a value, or Value throws and the entry fails. Termin
                // is sent only when TerminCheck is set, and the deduction method only for
                // purchases.
                var e = ProgramFK.Baza.Zapisz(new vat__EwidVAT
                {
                    ev_EwidencjaId = obj.EwidencjaID,
                    ev_NrDokumentu = obj.NumerDokumentu,
                    ev_KontrahentId = obj.Kontrahent.ID,
                    ev_DataWystawienia = obj.DataWystawienia.Value,
                    ev_Opis = obj.Opis,
                    ev_Netto = obj.RazemNetto,
                    ev_KwotaVAT = obj.RazemVat,
                    ev_Brutto = obj.RazemBrutto,
                    ev_Termin = obj.TerminCheck ? obj.Termin : (DateTime?)null,
                    ev_RodzajZakupu = obj.Rodzaj?.Wartosc,
                    ev_SposobOdliczania = zakup ? (int)obj.SposobOdliczenia : (int?)null,
                    ev_MalyPojazd = (int)obj.PrzypadekSzczegolny,
                    ev_DataOtrzymania = obj.DataOtrzymania,
                    ev_DataZakDostawy = obj.DataZakDostawy,
                    ev_RokVAT = obj.RokVat,
                    ev_MiesiacVAT = obj.MiesiacVat
                });
                obj.ID = e.ev_Id;
                IdFk = e.ev_Id.ToString();
                ReturnObject = obj;
                // Links are added both ways. PowiazaniaId must parse as an int, or Convert throws
                // after the record is already saved and Create returns false.
                if (obj.DodajPowiazania)
                {
                    DodajPowiazania(IdFk, obj.PowiazaniaId);
                    DodajPowiazania(obj.PowiazaniaId, IdFk);
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Links the entry id with the entry idPowiazany (one way).
        /// </summary>
        public void DodajPowiazania(string id, string idPowiazany)
        {
            // The add is made under a lock on the list itself; other writers to Powiazania must
            // lock the same object.
            lock (ProgramFK.Baza.Powiazania)
                ProgramFK.Baza.Powiazania.Add(Tuple.Create(Convert.ToInt32(id), Convert.ToInt32(idPowiazany)));
        }
    }
}
