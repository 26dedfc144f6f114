/*
 * Describes one open receivable or payable entry: document and counterparty data, amounts, dates,
 * days past the due date and its list of settlements.
 */
using System;
using System.Collections.Generic;

namespace Meltalix.Data.ProgramFkItems
{
    public class PreliminarzItem
    {
        public PreliminarzItem()
        {

        }

        public int ZdarzenieId { set; get; }

        public int DokumentId { set; get; }

        public String NumerFaktury { set; get; } = String.Empty;

        public DateTime TerminPlatnosci { set; get; }

        /// <summary>
        /// Drives PlatnoscWymagana: only a positive value marks payment as required, while zero or
        /// negative values do not.
        /// </summary>
        public int PoTerminie { set; get; }

        public String PodmiotNazwa { set; get; } = String.Empty;

        public String PodmiotKod { set; get; } = String.Empty;

        public String PodmiotEmail { set; get; } = String.Empty;

        public String PodmiotTelefon { set; get; } = String.Empty;

        public String PodmiotNip { set; get; } = String.Empty;

        public int PodmiotID { set; get; }

        public decimal KwotaNetto { set; get; }

        public decimal KwotaVat { set; get; }

        public decimal KwotaFakury { set; get; }

        public decimal KwotaPozostalo { set; get; }

        public DateTime DataWystawienia { set; get; }

        public DateTime DataRealizacji { set; get; }

        public String Opiekun { set; get; } = String.Empty;

        public String Tytul { set; get; } = String.Empty;

        public String RodzajDok { set; get; } = String.Empty;

        public String StatusRozliczenie { set; get; } = String.Empty;

        /// <summary>
        /// For example "FV/1 - Name =&gt; 123.00", using the invoice number, counterparty name and
        /// invoice amount.
        /// </summary>
        public override string ToString()
        {
            return $"{NumerFaktury} - {PodmiotNazwa} => {KwotaFakury}";
        }

        public Boolean PlatnoscWymagana { get { return PoTerminie > 0; } }

        public object? RodzajDokId { set; get; }

        /// <summary>
        /// Starts empty and is never filled by code in this class.
        /// </summary>
        public List<RozliczenieKBItem> Rozliczenia { set; get; } = new List<RozliczenieKBItem>();

        public DateTime? DataZaplaty { get; set; }
    }
}
