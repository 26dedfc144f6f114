// Stand-in for the InsERT nexo SDK (InsERT.Moria.BibliotekaZalacznikow, InsERT.Moria.Zalaczniki):
// the attachment library of the company database and the business object that adds a file to it,
// attached to other objects.
using System.IO;
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Zalaczniki;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.BibliotekaZalacznikow
{
    public class BibliotekaZalacznikow : Kolekcja<Zalacznik>
    {
        public BibliotekaZalacznikow(BazaNexo baza) : base(baza)
        {
        }

        public ZalacznikBO Utworz() => new ZalacznikBO(Baza, new Zalacznik());
    }
}

namespace InsERT.Moria.Zalaczniki
{
    public class ZalacznikBO : ObiektBiznesowy<Zalacznik>
    {
        public ZalacznikBO(BazaNexo baza, Zalacznik dane) : base(baza, dane)
        {
        }

        /// <summary>Reads the file's content and name into the attachment.</summary>
        public void Wczytaj(string sciezka)
        {
            Dane.Dane = File.ReadAllBytes(sciezka);
            Dane.Nazwa = Path.GetFileName(sciezka);
        }

        public void DodajPowiazanie(object obiekt)
        {
            Dane.Powiazania.Add(obiekt);
        }
    }
}
