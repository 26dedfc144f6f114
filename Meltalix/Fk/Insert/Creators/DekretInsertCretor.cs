using Fk.Insert.Classes;
using InsertGT;
using Fk.Core.Interfaces;
using Meltalix.Data.Interfaces;
using System;
using System.Linq;

namespace Fk.Insert.Creators
{
    /// <summary>
    /// Posts a VAT register entry to InsERT GT and, when the entry is to be posted (Dekretuj), its
    /// decree: the decree type, date and account lines.
    /// </summary>
    public class DekretInsertCretor : RejestrVatInsertCretor
    {
        public DekretInsertCretor(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            var obj = (RejestrVatInsertItem)add_object;
            if (!base.Create(obj))
                return false;
            if (!obj.Dekretuj)
                return true;
            try
            {
                ProgramFK.Baza.Zapisz(new GtDekret
                {
                    EwidVatId = obj.ID,
                    Typ = obj.DekretTyp.Symbol,
                    Data = obj.DataDekretacji,
                    KontrolaBilansowania = obj.KontrolaBilansowania,
                    Pozycje = obj.PozycjeKontowe.Select(k => new GtDekretPozycja { Konto = k.Konto, KwotaPln = k.KwotaPln, KwotaWaluta = k.KwotaWaluta, Opis = k.Opis }).ToList()
                });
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
