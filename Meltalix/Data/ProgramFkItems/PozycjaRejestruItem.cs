/*
 * VAT register line that adds category codes and descriptions, a rate symbol, and optional kind,
 * deduction and book-column IDs to PozycjaVatBase.
 */
using Common.Enums;
using Meltalix.Data.Interfaces;
using System.Collections.Generic;

namespace Meltalix.Data.ProgramFkItems
{
    public class PozycjaRejestruItem : PozycjaVatBase, IPozycjaRvatItem
    {
        public PozycjaRejestruItem(List<Items.StawkaVat> stawki_vat): base(stawki_vat)
        {

        }

        /// <summary>
        /// Starts with an empty rate list, so any IDStawkaVat finds no rate. Netto then yields VAT
        /// 0 and Brutto equal to Netto, unless StawkaVat is assigned directly.
        /// </summary>
        public PozycjaRejestruItem() : base(new List<Items.StawkaVat>())
        {

        }

        public string KategoriaKod { set; get; } = string.Empty;

        public string KategoriaOpis { set; get; } = string.Empty;

        public string KategoriaKod2 { set; get; } = string.Empty;

        public string KategoriaOpis2 { set; get; } = string.Empty;

        /// <summary>
        /// Defaults to Vat_23 and is not updated when IDStawkaVat or StawkaVat changes.
        /// </summary>
        public StawkiVAT StawkaVatSymbol { set; get; } = StawkiVAT.Vat_23;

        public int? Rodzaj { set; get; }

        public int? Odliczenia { set; get; }

        public int? KolumnaKPiR { set; get; }
    }
}
