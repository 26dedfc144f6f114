// Stand-in for the InsERT GT program: a decree (bookkeeping entry) of a VAT register entry.
using System;
using System.Collections.Generic;

namespace InsertGT
{
    public class GtDekret
    {
        public int Id { get; set; }
        /// <summary>The VAT register entry (vat__EwidVAT.ev_Id) posted.</summary>
        public int EwidVatId { get; set; }
        public string Typ { get; set; }
        public DateTime Data { get; set; }
        public bool KontrolaBilansowania { get; set; }
        public List<GtDekretPozycja> Pozycje { get; set; } = new List<GtDekretPozycja>();
    }
}
