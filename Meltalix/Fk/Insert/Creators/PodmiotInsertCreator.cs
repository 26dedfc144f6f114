using Fk.Core.Creators;
using Fk.Core.Interfaces;
using InsertGT;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;

namespace Fk.Insert.Creators
{
    /// <summary>
    /// Adds a contractor to InsERT GT under its acronym as symbol; street, house and flat number
    /// make the program's one street line. The new contractor joins the program's loaded list.
    /// </summary>
    public class PodmiotInsertCreator : PodmiotFkCreatorCore<InsertClass>, IPodmiotCreatorItem
    {
        public PodmiotInsertCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            var knt = (KontrahentItem)add_object;
            try
            {
                var k = ProgramFK.Baza.Zapisz(new GtKontrahent
                {
                    Symbol = knt.Akronim,
                    Nazwa = knt.Nazwa,
                    NIP = knt.NIP,
                    Pesel = knt.PESEL,
                    Ulica = (knt.Ulica + " " + knt.NrDomu + (string.IsNullOrEmpty(knt.NrLokalu) ? "" : "/" + knt.NrLokalu)).Trim(),
                    KodPocztowy = knt.KodPocztowy,
                    Miejscowosc = knt.Miejscowosc
                });
                knt.ID = k.Id;
                IdFk = k.Id.ToString();
                ReturnObject = knt;
                AddToList(knt);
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
