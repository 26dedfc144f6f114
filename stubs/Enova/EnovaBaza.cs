// Stand-in for the enova program's business API as the connector uses it: its databases (one a
// company) with their operators, contractors, VAT register documents, dictionaries and
// declarations, kept in memory. Signing in to a database hands it out; what is added to it stays
// there for later sign-ins. On first use the databases of Enova.json beside the program, when
// there is one, are put in.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EnovaApi
{
    public class EnovaBaza
    {
        private static readonly List<EnovaBaza> bazy = Wczytaj();

        public string Nazwa { get; private set; }
        public string NazwaFirmy { get; set; } = string.Empty;
        public string NIP { get; set; } = string.Empty;
        /// <summary>Operators and their passwords.</summary>
        public Dictionary<string, string> Operatorzy { get; } = new Dictionary<string, string>();
        public List<EnovaKontrahent> Kontrahenci { get; } = new List<EnovaKontrahent>();
        public List<EnovaDokumentVat> Dokumenty { get; } = new List<EnovaDokumentVat>();
        public List<EnovaStawkaVat> StawkiVat { get; } = new List<EnovaStawkaVat>();
        public List<EnovaSposobZaplaty> SposobyZaplaty { get; } = new List<EnovaSposobZaplaty>();
        public List<EnovaEwidencjaSP> EwidencjeSP { get; } = new List<EnovaEwidencjaSP>();
        public List<EnovaDefinicja> Definicje { get; } = new List<EnovaDefinicja>();
        public List<EnovaDeklaracja> Deklaracje { get; } = new List<EnovaDeklaracja>();

        /// <summary>The kinds and statuses of entities and the groups of VAT lines the program knows, by index.</summary>
        public static readonly string[] RodzajePodmiotu = { "Krajowy", "Unijny", "Pozaunijny" };
        public static readonly string[] StatusyPodmiotu = { "Podmiot gospodarczy", "Osoba fizyczna" };
        public static readonly string[] GrupyPozycji = { "Towary", "Usługi", "Środki trwałe" };

        /// <summary>The names of the program's databases.</summary>
        public static List<string> Nazwy
        {
            get { lock (bazy) return bazy.Select(b => b.Nazwa).ToList(); }
        }

        /// <summary>
        /// The databases of Enova.json beside the program, by name, or none without the file; a
        /// payment method's evidence is given by its name there.
        /// </summary>
        private static List<EnovaBaza> Wczytaj()
        {
            var wczytane = new List<EnovaBaza>();
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Enova.json");
            if (File.Exists(file))
                foreach (var b in JsonConvert.DeserializeObject<Dictionary<string, EnovaBaza>>(File.ReadAllText(file)))
                {
                    b.Value.Nazwa = b.Key;
                    foreach (var s in b.Value.SposobyZaplaty.Where(s => s.Ewidencja != null))
                        s.Ewidencja = b.Value.EwidencjeSP.First(e => e.Nazwa == s.Ewidencja.Nazwa);
                    wczytane.Add(b.Value);
                }
            return wczytane;
        }

        /// <summary>A new empty database of the given name.</summary>
        public static EnovaBaza Utworz(string nazwa)
        {
            var baza = new EnovaBaza { Nazwa = nazwa };
            lock (bazy) bazy.Add(baza);
            return baza;
        }

        /// <summary>Signs the operator in to the database; a wrong name or password throws.</summary>
        public static EnovaBaza Zaloguj(string nazwa, string operatorNazwa, string haslo)
        {
            EnovaBaza baza;
            lock (bazy) baza = bazy.FirstOrDefault(b => b.Nazwa == nazwa);
            if (baza == null)
                throw new Exception("Nie znaleziono bazy danych " + nazwa);
            if (operatorNazwa == null || !baza.Operatorzy.TryGetValue(operatorNazwa, out var h) || h != (haslo ?? string.Empty))
                throw new Exception("Nieprawidłowy operator lub hasło");
            return baza;
        }

        /// <summary>Adds the contractor under a new ID.</summary>
        public void Dodaj(EnovaKontrahent kontrahent)
        {
            lock (Kontrahenci)
            {
                kontrahent.ID = Kontrahenci.Count == 0 ? 1 : Kontrahenci.Max(k => k.ID) + 1;
                Kontrahenci.Add(kontrahent);
            }
        }

        /// <summary>
        /// Adds the document under a new ID and the next number of its definition; one without a
        /// definition, a contractor or a VAT rate on each line is refused.
        /// </summary>
        public void Dodaj(EnovaDokumentVat dokument)
        {
            if (dokument.Definicja == null)
                throw new Exception("Dokument nie ma definicji");
            if (dokument.Kontrahent == null)
                throw new Exception("Dokument nie ma kontrahenta");
            if (dokument.Pozycje.Any(p => p.Stawka == null))
                throw new Exception("Pozycja dokumentu nie ma stawki VAT");
            lock (Dokumenty)
            {
                dokument.Numer = NastepnyNumer(dokument.Definicja, dokument.DataEwidencji);
                dokument.ID = Dokumenty.Count == 0 ? 1 : Dokumenty.Max(d => d.ID) + 1;
                Dokumenty.Add(dokument);
            }
        }

        /// <summary>The number the next document of the definition gets in the year of the date: SYMBOL/n/yyyy.</summary>
        public string NastepnyNumer(EnovaDefinicja definicja, DateTime data)
        {
            int n = Dokumenty.Count(d => d.Definicja == definicja && d.DataEwidencji.Year == data.Year) + 1;
            return definicja.Symbol + "/" + n + "/" + data.Year;
        }
    }
}
