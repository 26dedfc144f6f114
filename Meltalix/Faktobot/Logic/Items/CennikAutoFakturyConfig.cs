/*
 * Holds the JSON-deserialized pricing settings for automatic invoices and the parameters passed to
 * a generation run. Each priced item pairs a Select switch with the product code written on
 * invoice lines, and the interest item also carries the type that chooses the rate.
 */
using System;

namespace Faktobot.Logic.Items
{
    public class CennikAutoFakturyConfig
    {
        public CennikAutoFakturyItem Podstawowa { get; set; } = new CennikAutoFakturyItem();
        public CennikAutoFakturyItem ZaEtaty { get; set; } = new CennikAutoFakturyItem();
        public CennikAutoFakturyItem ZaUmowyZleceniaDzielo { get; set; } = new CennikAutoFakturyItem();
        public CennikAutoFakturyItem ZaZusPrzedsiebiorcy { get; set; } = new CennikAutoFakturyItem();
        public CennikAutoFakturyItem FakturyPonadLimit { get; set; } = new CennikAutoFakturyItem();
        public OdsetkiParamsFakturyItem Odsetki { get; set; } = new OdsetkiParamsFakturyItem();
        public bool UslugiDodatkowe { get; set; }
        public bool LiczZeroweEtaty { get; set; }
    }

    public class CennikAutoFakturyItem
    {
        public bool Select { get; set; }                
        /// <summary>
        /// The generator shown reads only Select and KodTowarUsluga; this ID is not used there.
        /// </summary>
        public string IdTowarUsluga { get; set; } = string.Empty;
        public string KodTowarUsluga { get; set; } = string.Empty;
    }

    public class FaktobotAutoWorkerParams
    {
        public DateTime OkresFvat { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime TerminPlatnosci { get; set; }
        public DateTime MiesiacUslDod { get; set; }
        public string FormaPlatnosci { get; set; } = string.Empty;
        public Meltalix.Data.Interfaces.IProgramFKClass Program { get; set; }
        public object MagazynId { get; set; }
        /// <summary>
        /// Minimum interest total that becomes an invoice line; smaller totals are only reported.
        /// </summary>
        public decimal OdsetkiKwotaMin { get; set; } = 8.71M;
    }

    public class OdsetkiParamsFakturyItem : CennikAutoFakturyItem
    {
        /// <summary>
        /// Null gives an interest rate of 0; other values are mapped through FaktobotTypOdsetek.
        /// </summary>
        public int? TypOdsetek { get; set; }
    }
}
