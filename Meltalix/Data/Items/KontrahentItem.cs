using Common.Enums;
using Meltalix.Data.Interfaces;
using System.Collections.Generic;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A contractor of the accounting program with its address and contacts.
    /// </summary>
    public class KontrahentItem : IKontrahentItem, IAddedObject
    {
        public int ID { get; set; }
        public string NIP { get; set; } = string.Empty;
        public string PESEL { get; set; } = string.Empty;
        public string Akronim { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public string Regon { get; set; } = string.Empty;
        public string IsoCode { get; set; } = string.Empty;
        public string Ulica { get; set; } = string.Empty;
        public string NrDomu { get; set; } = string.Empty;
        public string NrLokalu { get; set; } = string.Empty;
        public string KodPocztowy { get; set; } = string.Empty;
        public string Miejscowosc { get; set; } = string.Empty;
        public string Poczta { get; set; } = string.Empty;
        public string Gmina { get; set; } = string.Empty;
        public string Powiat { get; set; } = string.Empty;
        public string Wojewodztwo { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string Telefon { get; set; } = string.Empty;
        public string StronaWWW { get; set; } = string.Empty;
        public TypPodmiotu TypPodmiotu { get; set; }
        public string Imie { get; set; } = string.Empty;
        public string Nazwisko { get; set; } = string.Empty;
        public string NazwaSkrot { get; set; } = string.Empty;
        public string Kraj { get; set; } = string.Empty;
        public string KontoBankowe { get; set; } = string.Empty;
        public int Export { get; set; }
        public int SplitPay { get; set; }
        public int PodatekVAT { get; set; } = 1;
        public int Medialny { get; set; }
        public bool MetodaKasowaSpr { get; set; }
        public bool MetodaKasowaZak { get; set; }
        public KategoriaKodOpisClass KategoriaZakupu { get; set; }
        public KategoriaKodOpisClass KategoriaSprzedazy { get; set; }
        public List<KodJPKVatItem> KodyJPKVat { get; set; } = new List<KodJPKVatItem>();
        /// <summary>
        /// Program-specific values read back after the contractor was added (e.g. its default
        /// bookkeeping description), by name.
        /// </summary>
        public Dictionary<string, object> Parametry { get; set; } = new Dictionary<string, object>();

        public override string ToString()
        {
            return $"{Akronim} {Nazwa}";
        }

        /// <summary>
        /// The first 50 characters of the name, the part that stands for it where a short key is
        /// needed.
        /// </summary>
        public string Nazwa1 { get; set; } = string.Empty;
        /// <summary>
        /// False for a foreign tax number.
        /// </summary>
        public bool NIP_PL { get; set; } = true;
        /// <summary>
        /// How an import checks that the contractor is already in the program before adding it.
        /// </summary>
        public AddByType AddByType { get; set; }
        /// <summary>
        /// Kind of transactions with the contractor (1 domestic, 3 within the EU).
        /// </summary>
        public Common.FK.Items.DaneClass Status { get; set; }

        public void UstawNazwe(string nazwa)
        {
            Nazwa = nazwa ?? string.Empty;
            Nazwa1 = Nazwa.Length > 50 ? Nazwa.Substring(0, 50) : Nazwa;
        }

        /// <summary>
        /// The first word is the first name, the rest the surname.
        /// </summary>
        public void UstawImieNazwisko(string imieNazwisko)
        {
            var s = (imieNazwisko ?? string.Empty).Trim().Split(new[] { ' ' }, 2);
            Imie = s[0];
            Nazwisko = s.Length > 1 ? s[1] : string.Empty;
        }

        public void SetNIPZagraniczny(string nip)
        {
            NIP = nip;
            NIP_PL = false;
        }
    }
}
