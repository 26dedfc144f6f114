/*
 * Defines what the Nexo-side FK program object must expose, on top of IProgramFKClass. It provides
 * read-only or settable lookup lists that feed the pick lists and id fields of the insert items:
 * accounting categories, VAT transactions and registers, purchase kinds, JPK codes and currencies.
 * It also provides queries for countries, settlements, contractors and whether a document already
 * exists. The four VAT register and transaction lists are also read through GetPropertyValue by
 * name strings that match these property names, so those names must stay in step.
 */
using Common.FK.Items;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System.Collections.Generic;

namespace Fk.InsertNexo.ApiItems
{
    public interface IInsertNexoFkClass : IProgramFKClass
    {
        List<ValueItem> KategorieKsiegoweAll { get; set; }

        List<DaneClass> TransakcjeVat { get; set; }

        List<ValueItem> StawkiRyczaltu { get; set; }

        List<DaneClass> RodzajeZakupu { get; }

        List<DaneClass> RodzajeOdliczen { get; }

        List<ValueItem> CeleZakupu { get; set; }

        List<DaneIdKodClass> Opisy { get; }

        List<ValueItem> Waluty { get; }

        List<DaneClass> RodzajeIdentyfikatorowPodatkowegoPodmiotu { get; set; }

        List<ValueItem> PodtypyRozrachunkow { get; }

        /// <summary>
        /// Read by DaneSzczegolowePozycjiNexo.OnRejestrVatChange through the string
        /// "RejestryVatZakupu" when the register type is Zakupu, and sales registers otherwise.
        /// </summary>
        List<RejestrVatNexoItem> RejestryVatZakupu { get; }

        List<RejestrVatNexoItem> RejestryVatSprzedazy { get; }

        /// <summary>
        /// Read by DaneSzczegolowePozycjiNexo.OnTransakcjaVatChange through the string
        /// "TransakcjeSprzedazy" for any register type other than Zakupu.
        /// </summary>
        List<TransakcjaVatNexoItem> TransakcjeSprzedazy { get; }

        List<TransakcjaVatNexoItem> TransakcjeZakupu { get; }

        List<KodJPKVatItem> ProceduryJpk { get; set; }

        List<KodJPKVatItem> GrupyAsortymentuJpk { get; set; }

        List<ValueItem> TypyDokumentowJpkSprzedaz { get; set; }

        List<ValueItem> KategorieSprzedazyPozycje { get; set; }

        List<DaneClass> EkspoatacjePojazdu { get; }

        List<UjecieWKosztachItem> DoUjeciaWKosztachList { get; }

        List<ValueItem> TypyDokumentowJpkZakup { get; set; }

        List<ValueItem> KategorieZakupuPozycje { get; set; }

        List<ValueItem> KategorieZakupu { get; set; }

        List<ValueItem> KategorieSprzedazy { get; set; }

        List<DaneClass> StatusyKsiegowe { get; set; }

        List<string> GetKrajeSource();

        void GetOpisy();

        List<PreliminarzItem> GetRozrachunki(IKontrahentItem k);

        List<RozliczenieItem> GetRozliczeniaByRozrachunek(int idRozrachunek);

        /// <summary>
        /// The id is taken as object so callers can pass whatever key type the contractor uses; T
        /// is limited to reference types.
        /// </summary>
        T GetKontrahentById<T>(object id) where T : class;

        /// <summary>
        /// Whether the program holds a document of this number from the contractor of this NIP.
        /// </summary>
        bool DocumentExist(string nrDok, object nipKnt);
    }
}
