using Common.Enums;
using EnovaApi;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.Enova.Classes;
using Meltalix.Data.Interfaces;
using System;
using System.Linq;

namespace Fk.Enova.Creators
{
    /// <summary>
    /// Posts a RejestrVatEnovaItem as a document of enova's VAT register. The register follows
    /// TypRejestru (Zakupu: purchase, any other: sales) and takes the definition of
    /// DefinicjaDokumentu's Kod, or its first one without it. The contractor is found by ID, or by
    /// NIP when it has none. ReturnObject is a CreateResultItem.
    /// </summary>
    public class RejestrVatEnovaCretor : RejestrFkCretorCore<EnovaClass, RejestrVatEnovaItem>, ICreatorItem
    {
        public RejestrVatEnovaCretor(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        public override bool Create(IAddedObject add_object)
        {
            // The cast is outside the try, so a wrong type throws to the caller rather than
            // returning false.
            var obj = (RejestrVatEnovaItem)add_object;
            try
            {
                var baza = ProgramFK.Baza;
                // Any TypRejestru other than Zakupu picks a sales definition.
                bool zakup = obj.TypRejestru == TypRejestru.Zakupu;
                // Definicja is the first definition of the register kind whose Symbol equals
                // DefinicjaDokumentu.Kod, or the first of the kind when no definition is set; it
                // is null when none matches. The contractor is looked up by NIP only when no ID
                // matches, and an empty NIP never matches. Missing issue and operation dates take
                // DataWplywu. A missing entity kind, status or obligation definition becomes 0.
                var dokument = new EnovaDokumentVat
                {
                    Definicja = baza.Definicje.FirstOrDefault(d => d.Zakup == zakup && (obj.DefinicjaDokumentu == null || d.Symbol == obj.DefinicjaDokumentu.Kod)),
                    Kontrahent = baza.Kontrahenci.FirstOrDefault(k => k.ID == obj.Podmiot.ID)
                        ?? baza.Kontrahenci.FirstOrDefault(k => !string.IsNullOrEmpty(obj.Podmiot.NIP) && k.NIP == obj.Podmiot.NIP),
                    NumerDokumentu = obj.NumerDokumentu,
                    NumerDodatkowy = obj.NumerDodatkowy,
                    DataWplywu = obj.DataWplywu,
                    DataEwidencji = obj.DataEwidencji,
                    DataWystawienia = obj.DataWystawienia ?? obj.DataWplywu,
                    DataOperacji = obj.DataOperacji ?? obj.DataWplywu,
                    Opis = obj.Opis,
                    DataZaewidencjonowania = obj.DataZaewidencjonowania,
                    RodzajPodmiotu = obj.RodzajPodmiotu?.Wartosc ?? 0,
                    StatusPodmiotu = obj.StatusPodmiotu?.Wartosc ?? 0,
                    PodlegaVAT = obj.PodlegaVAT,
                    PowstanieObowiazkuID = obj.DefinicjaPowstaniaObowiazku?.ID ?? 0
                };
                // Each line takes its rate by ID; a line with no rate or an unknown one gets a
                // null Stawka.
                dokument.Pozycje.AddRange(obj.Pozycje.Select(p => new EnovaPozycjaVat
                {
                    Stawka = baza.StawkiVat.FirstOrDefault(s => s.ID.Equals(p.StawkaVat?.ID)),
                    Netto = p.Netto,
                    VAT = p.VAT
                }));
                // Zobowiazanie is true only for PlatnoscRodzaj.Zobowiazania; an unknown payment
                // method or register becomes null.
                dokument.Platnosci.AddRange(obj.Platnosci.Select(p => new EnovaPlatnosc
                {
                    Zobowiazanie = p.Rodzaj == PlatnoscRodzaj.Zobowiazania,
                    SposobZaplaty = baza.SposobyZaplaty.FirstOrDefault(s => s.ID == p.SposobZaplaty?.Wartosc),
                    Ewidencja = baza.EwidencjeSP.FirstOrDefault(e => e.ID == p.EwidencjaSP?.Wartosc),
                    Kwota = p.Kwota,
                    Termin = p.Termin
                }));
                // ID and Numer are read after Dodaj, so they are the values enova assigned.
                baza.Dodaj(dokument);

                obj.ID = dokument.ID;
                obj.Dokument = dokument.Numer;
                IdFk = dokument.ID.ToString();
                // NrDokumentu is the source number and NrKsiegowy is enova's own number.
                ReturnObject = new CreateResultItem { NrDokumentu = obj.NumerDokumentu, NrKsiegowy = dokument.Numer };
                return true;
            }
            catch (Exception ex)
            {
                context.AddLogEx("RejestrVatEnovaCretor=>Create", ex);
                Error = ex.Message;
                return false;
            }
        }
    }
}
