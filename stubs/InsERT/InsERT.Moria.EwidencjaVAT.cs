// Stand-in for the InsERT nexo SDK (InsERT.Moria.EwidencjaVAT): the VAT register records of the
// company database and the business object that creates one.
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.ModelDanych.Encje;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.EwidencjaVAT
{
    public enum TypEwidencjiVAT
    {
        Sprzedaz,
        Zakup
    }

    public class ZapisyWEwidencjiVAT : Kolekcja<ZapisWEwidencjiVAT>
    {
        public ZapisyWEwidencjiVAT(BazaNexo baza) : base(baza)
        {
        }

        /// <summary>A new record of the given kind, simple (one line per VAT rate) or detailed.</summary>
        public ZapisVATBO Utworz(TypEwidencjiVAT typ, bool prosty) => new ZapisVATBO(Baza, new ZapisWEwidencjiVAT { Typ = typ, Prosty = prosty });
    }

    public class ZapisVATBO : ObiektBiznesowy<ZapisWEwidencjiVAT>
    {
        public ZapisVATBO(BazaNexo baza, ZapisWEwidencjiVAT dane) : base(baza, dane)
        {
        }

        protected override IEnumerable<Encja> Encje => base.Encje.Concat(Dane.Pozycje);

        public void UstawPodmiot(Podmiot podmiot)
        {
            Dane.Podmiot = podmiot;
        }

        /// <summary>One empty line for each VAT rate of the database.</summary>
        public void UtworzPozycjeDomyslne()
        {
            Dane.Pozycje.AddRange(Baza.Tabela<StawkaVAT>().Select(s => new PozycjaZapisuWEwidencjiVAT { Stawka = s }));
        }
    }
}
