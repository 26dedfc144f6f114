using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.MojeBiuro;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using MojeBiuroApi;
using System;

namespace Common.MojeBiuro.Creators
{
    /// <summary>
    /// Adds a contractor (a KontrahentItem; its Akronim is the code) to the signed-in MojeBiuro
    /// company. The contractor, with MojeBiuro's ID, is the ReturnObject and joins the program's
    /// contractor list.
    /// </summary>
    public class PodmiotMojeBiuroCreator : PodmiotFkCreatorCore<MojeBiuroClass>, IPodmiotCreatorItem
    {
        public PodmiotMojeBiuroCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            // The object must be a KontrahentItem, or the cast throws before the try.
            var obj = (KontrahentItem)add_object;
            try
            {
                var kontrahent = new MojeBiuroKontrahent
                {
                    Kod = obj.Akronim,
                    Nazwa = obj.Nazwa,
                    NIP = obj.NIP,
                    PESEL = obj.PESEL,
                    Ulica = obj.Ulica,
                    NrDomu = obj.NrDomu,
                    NrLokalu = obj.NrLokalu,
                    KodPocztowy = obj.KodPocztowy,
                    Miejscowosc = obj.Miejscowosc
                };
                // The ID read below is the one kontrahent holds after Dodaj.
                ProgramFK.FirmaMb.Dodaj(kontrahent);

                // obj carries MojeBiuro's ID before it is returned and listed.
                obj.ID = kontrahent.ID;
                IdFk = kontrahent.ID.ToString();
                ReturnObject = obj;
                AddToList(obj);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged, its message is kept in Error, and false is returned. A
                // failure in Dodaj leaves obj and the list untouched.
                context.AddLogEx("PodmiotMojeBiuroCreator=>Create", ex);
                Error = ex.Message;
                return false;
            }
        }
    }
}
