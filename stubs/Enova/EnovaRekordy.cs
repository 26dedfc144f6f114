// Stand-in for the enova program's business API: the rows of its database (contractors, VAT
// register documents with their lines and payments, dictionaries and declarations).
using System;
using System.Collections.Generic;

namespace EnovaApi
{
    public class EnovaKontrahent
    {
        public int ID { get; set; }
        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
        public string Poczta { get; set; }
        public string Gmina { get; set; }
        public string Powiat { get; set; }
        public string Kraj { get; set; }
        /// <summary>The kind of entity on sales and on purchase documents: an index of EnovaBaza.RodzajePodmiotu.</summary>
        public int RodzajPodmiotu { get; set; }
        public int RodzajPodmiotuZakup { get; set; }
    }

    public class EnovaDokumentVat
    {
        public int ID { get; set; }
        /// <summary>The program's own number, given when the document is added.</summary>
        public string Numer { get; set; }
        public EnovaDefinicja Definicja { get; set; }
        public EnovaKontrahent Kontrahent { get; set; }
        public string NumerDokumentu { get; set; }
        public string NumerDodatkowy { get; set; }
        public DateTime DataWplywu { get; set; }
        public DateTime DataEwidencji { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime DataOperacji { get; set; }
        public string Opis { get; set; }
        public DateTime DataZaewidencjonowania { get; set; }
        /// <summary>Indexes of EnovaBaza.RodzajePodmiotu and StatusyPodmiotu.</summary>
        public int RodzajPodmiotu { get; set; }
        public int StatusPodmiotu { get; set; }
        public bool PodlegaVAT { get; set; }
        public int PowstanieObowiazkuID { get; set; }
        public List<EnovaPozycjaVat> Pozycje { get; } = new List<EnovaPozycjaVat>();
        public List<EnovaPlatnosc> Platnosci { get; } = new List<EnovaPlatnosc>();
    }

    public class EnovaPozycjaVat
    {
        public EnovaStawkaVat Stawka { get; set; }
        public decimal Netto { get; set; }
        public decimal VAT { get; set; }
    }

    public class EnovaPlatnosc
    {
        /// <summary>True for a liability (purchase), false for a receivable (sale).</summary>
        public bool Zobowiazanie { get; set; }
        public EnovaSposobZaplaty SposobZaplaty { get; set; }
        public EnovaEwidencjaSP Ewidencja { get; set; }
        public decimal Kwota { get; set; }
        public DateTime Termin { get; set; }
    }

    public class EnovaStawkaVat
    {
        public int ID { get; set; }
        public string Kod { get; set; }
        public decimal Procent { get; set; }
    }

    /// <summary>A payment method; its money goes to the evidence (cash desk or bank account) given.</summary>
    public class EnovaSposobZaplaty
    {
        public int ID { get; set; }
        public string Nazwa { get; set; }
        public EnovaEwidencjaSP Ewidencja { get; set; }
    }

    /// <summary>A cash desk or bank account evidence; one of them is the default.</summary>
    public class EnovaEwidencjaSP
    {
        public int ID { get; set; }
        public string Nazwa { get; set; }
        public bool Domyslna { get; set; }
    }

    /// <summary>A document definition of the purchase or the sales VAT register.</summary>
    public class EnovaDefinicja
    {
        public int ID { get; set; }
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public bool Zakup { get; set; }
    }

    /// <summary>A declaration of a month, by its form symbol (VAT-7, CIT-8, PIT-5, ...).</summary>
    public class EnovaDeklaracja
    {
        public string Symbol { get; set; }
        public DateTime Okres { get; set; }
    }
}
