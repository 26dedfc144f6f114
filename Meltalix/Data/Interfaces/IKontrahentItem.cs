using Meltalix.Data.Items;
using System.Collections.Generic;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A contractor of the accounting program.
    /// </summary>
    public interface IKontrahentItem
    {
        int ID { get; set; }
        string NIP { get; set; }
        string PESEL { get; set; }
        string Akronim { get; set; }
        string Nazwa { get; set; }
        string IsoCode { get; set; }
        string KontoBankowe { get; set; }
        /// <summary>
        /// The program's kind of transaction the contractor is marked with.
        /// </summary>
        int Export { get; set; }
        /// <summary>
        /// 1: split payment is used with the contractor.
        /// </summary>
        int SplitPay { get; set; }
        /// <summary>
        /// 0: the contractor is not a VAT payer.
        /// </summary>
        int PodatekVAT { get; set; }
        /// <summary>
        /// 1: a media supplier, whose tax point is the issue date.
        /// </summary>
        int Medialny { get; set; }
        bool MetodaKasowaSpr { get; set; }
        bool MetodaKasowaZak { get; set; }
        KategoriaKodOpisClass KategoriaZakupu { get; set; }
        KategoriaKodOpisClass KategoriaSprzedazy { get; set; }
        List<KodJPKVatItem> KodyJPKVat { get; set; }
    }
}
