// Stand-in for the InsERT nexo SDK (InsERT.Moria.Wydruki): printouts of the company database's
// objects on a chosen template, exported to a file; problems come back as a list of messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Wydruki.Enums;

namespace InsERT.Moria.Wydruki.Enums
{
    public enum TypWzorcaWydruku
    {
        FakturaVAT = 1
    }
}

namespace InsERT.Moria.Wydruki
{
    public class Wydruki
    {
        private readonly BazaNexo baza;

        public Wydruki(BazaNexo baza)
        {
            this.baza = baza;
        }

        public Wydruk Utworz(TypWzorcaWydruku typ) => new Wydruk(baza.Tabela<WzorzecWydruku>().Where(w => w.Typ == typ).ToList());
    }

    public class ParametryDrukowania
    {
        public List<WzorzecWydruku> DostepneWzorce { get; set; }
        public WzorzecWydruku WybranyWzorzec { get; set; }
        public string NazwaDokumentuUzytkownika { get; set; }
        public string SciezkaEksportu { get; set; }
    }

    public class Wydruk : IDisposable
    {
        private readonly List<string> bledy = new List<string>();

        public Wydruk(List<WzorzecWydruku> wzorce)
        {
            ParametryDrukowania = new ParametryDrukowania { DostepneWzorce = wzorce };
        }

        public object ObiektDoWydruku { get; set; }
        public ParametryDrukowania ParametryDrukowania { get; }

        /// <summary>Writes the printout (template name and document number, as text) to the export folder.</summary>
        public void Eksport()
        {
            if (ObiektDoWydruku == null) bledy.Add("Brak obiektu do wydruku");
            if (ParametryDrukowania.WybranyWzorzec == null) bledy.Add("Nie wybrano wzorca wydruku");
            if (bledy.Any()) return;
            File.WriteAllText(Path.Combine(ParametryDrukowania.SciezkaEksportu, ParametryDrukowania.NazwaDokumentuUzytkownika),
                ParametryDrukowania.WybranyWzorzec.Nazwa + "\n" + (ObiektDoWydruku as DokumentSprzedazy)?.NumerWewnetrzny.PelnaSygnatura);
        }

        public List<string> PobierzListeBledow() => bledy;

        public void Dispose()
        {
        }
    }
}
