/*
 * Creates a contractor in the host from a KontrahentItem once its acronym is found free, using a
 * fresh session. It then writes the saved id back to the item and IdFk and adds the item to the
 * program's list. Any failure is logged, kept in Error and returned as false.
 */
using CDNBase;
using CDNHeal;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;

namespace Fk.Optima.Creators
{
    /// <summary>
    /// Creates a contractor in the host from a KontrahentItem: acronym, name, tax numbers, address
    /// and contacts. The item, with the host's id, joins the program's contractor list.
    /// </summary>
    public class PodmiotOptimaCreator : PodmiotFkCreatorCore<OptimaClass>, IPodmiotCreatorItem
    {
        public PodmiotOptimaCreator(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        /// <summary>
        /// An acronym the host already holds fails the creation.
        /// </summary>
        public override bool Create(IAddedObject add_object)
        {
            // The cast sits outside the try, so an object that is not a KontrahentItem throws
            // rather than returning false.
            var obj = (KontrahentItem)add_object;
            try
            {
                // KontrahentKodExist matches acronyms ignoring case, so "ABC" blocks "abc"; the
                // throw lands in the catch before any session opens.
                if (ProgramFK.KontrahentKodExist(obj.Akronim))
                    throw new Exception($"Kontrahent o akronimie {obj.Akronim} już istnieje");
                var sesja = ProgramFK.CreateAdoSession();
                var knt = (Kontrahent)((IAdoCollection)sesja.CreateObject("CDN.Kontrahenci", null)).AddNew(null);
                knt.Akronim = obj.Akronim;
                knt.Nazwa1 = obj.Nazwa;
                knt.Nip = obj.NIP;
                knt.Pesel = obj.PESEL;
                knt.Email = obj.Email;
                knt.Telefon = obj.Telefon;
                // Miejscowosc goes to the host's Miasto field; the address is set as one new
                // object.
                knt.Adres = new Adres
                {
                    Ulica = obj.Ulica, NrDomu = obj.NrDomu, NrLokalu = obj.NrLokalu, KodPocztowy = obj.KodPocztowy, Miasto = obj.Miejscowosc,
                    Poczta = obj.Poczta, Gmina = obj.Gmina, Powiat = obj.Powiat, Wojewodztwo = obj.Wojewodztwo
                };
                sesja.Save();

                obj.ID = knt.ID;
                IdFk = knt.ID.ToString();
                ReturnObject = obj;
                // AddToList runs only after Save succeeds, so a failed save leaves the list
                // unchanged.
                AddToList(obj);
                return true;
            }
            catch (Exception ex)
            {
                context?.AddLogEx("PodmiotOptimaCreator=>Create", ex);
                Error = ErrorText(ex);
                return false;
            }
        }
    }
}
