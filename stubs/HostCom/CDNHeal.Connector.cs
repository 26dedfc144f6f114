// Stand-in for the accounting host's COM automation API, library CDNHeal: the contractor, category,
// currency, attribute and warehouse members the desktop program's connector reads and sets. Objects
// keep what is set on them; a currency keeps its rates by day.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CDNHeal
{
    /// <summary>A party of a document or register entry (a contractor, ...).</summary>
    public partial interface IPodmiot
    {
        int ID { get; }
    }

    public partial interface IKontrahent : IPodmiot
    {
        string Akronim { get; set; }
        string Nip { get; set; }
        string Pesel { get; set; }
    }

    public partial class Kontrahent
    {
        public string Akronim { get; set; } = string.Empty;
        public string Nip { get; set; } = string.Empty;
        public string Pesel { get; set; } = string.Empty;
    }

    public partial interface IKategoria
    {
        int ID { get; }
        string Kod { get; set; }
        string Opis { get; set; }
        /// <summary>1: a purchase (cost) category, 2: a sales (revenue) one.</summary>
        int Typ { get; set; }
        string StawkaVat { get; set; }
        int RodzajZakupu { get; set; }
        int Odliczenia { get; set; }
        int KolumnaKPIR { get; set; }
    }

    public partial class Kategoria
    {
        public string Kod { get; set; } = string.Empty;
        public string Opis { get; set; } = string.Empty;
        public int Typ { get; set; }
        public string StawkaVat { get; set; } = string.Empty;
        public int RodzajZakupu { get; set; }
        public int Odliczenia { get; set; }
        public int KolumnaKPIR { get; set; } = -1;
    }

    public partial interface IWaluta
    {
        int ID { get; }
        /// <summary>The rates the host holds for the currency, by day.</summary>
        IDictionary<DateTime, decimal> Kursy { get; }
    }

    public partial class Waluta
    {
        public IDictionary<DateTime, decimal> Kursy { get; } = new SortedDictionary<DateTime, decimal>();
    }

    public partial interface IFormaPlatnosci
    {
        int ID { get; }
    }

    public partial interface IDefAtrybut
    {
        int ID { get; }
        string Kod { get; set; }
        string Nazwa { get; set; }
        /// <summary>1: a document attribute, 2: a JPK_VAT one, 3: a JPK_FA one.</summary>
        int Typ { get; set; }
        List<string> Wartosci { get; }
    }

    public partial class DefAtrybut
    {
        public string Kod { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public int Typ { get; set; }
        public List<string> Wartosci { get; } = new List<string>();
    }

    public partial interface IMagazyn
    {
        int ID { get; }
        string Symbol { get; set; }
    }

    [ProgId("CDN.Magazyny")]
    public partial class Magazyn : HostObject, IMagazyn
    {
        public string Symbol { get; set; } = string.Empty;
    }

    public partial interface IDefinicjaDokumentu
    {
        int ID { get; }
        string Symbol { get; set; }
        /// <summary>The document class: 302 a sales invoice, 301 a purchase one.</summary>
        int Klasa { get; set; }
    }

    public partial class DefinicjaDokumentu
    {
        public string Symbol { get; set; } = string.Empty;
        public int Klasa { get; set; }
    }
}
