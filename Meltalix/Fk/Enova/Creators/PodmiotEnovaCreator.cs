using Common.Functions;
using EnovaApi;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.Enova.Classes;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;

namespace Fk.Enova.Creators
{
    /// <summary>
    /// Adds a contractor (a KontrahentItem; its Akronim is the code) to enova. The created one,
    /// with enova's ID, is the ReturnObject and joins the program's contractor list.
    /// </summary>
    public class PodmiotEnovaCreator : PodmiotFkCreatorCore<EnovaClass>, IPodmiotCreatorItem
    {
        public PodmiotEnovaCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            // Any other type throws here, before the try, so the caller gets the exception instead
            // of a false result.
            var obj = add_object as KontrahentEnovaItem ?? ((KontrahentItem)add_object).As<KontrahentEnovaItem>();
            try
            {
                var kontrahent = new EnovaKontrahent
                {
                    Kod = obj.Akronim,
                    Nazwa = obj.Nazwa,
                    NIP = obj.NIP,
                    PESEL = obj.PESEL,
                    Ulica = obj.Ulica,
                    NrDomu = obj.NrDomu,
                    NrLokalu = obj.NrLokalu,
                    KodPocztowy = obj.KodPocztowy,
                    Miejscowosc = obj.Miejscowosc,
                    Poczta = obj.Poczta,
                    Gmina = obj.Gmina,
                    Powiat = obj.Powiat,
                    Kraj = obj.IsoCode
                };
                // kontrahent.ID is read only after Dodaj, so the ID handed back is enova's.
                ProgramFK.Baza.Dodaj(kontrahent);

                obj.ID = kontrahent.ID;
                IdFk = kontrahent.ID.ToString();
                ReturnObject = obj;
                // The item joins the contractor list only after a successful add; on failure Error
                // holds the message and nothing is listed.
                AddToList(obj);
                return true;
            }
            catch (Exception ex)
            {
                context.AddLogEx("PodmiotEnovaCreator=>Create", ex);
                Error = ex.Message;
                return false;
            }
        }
    }
}
