using Common.Enums;
using System;
using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A recurring fee of a client, valid from DataOd to DataDo: a flat amount or tiered by the
    /// number of documents (Zakresy), with a price for documents over LimitFaktur and, for payroll,
    /// prices per employee, per contract and per owner.
    /// </summary>
    public class PlatnosciKnt
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Kontrahent { get; set; }
        public virtual PlatnoscKntTyp PlatnoscKntTyp { get; set; }
        public virtual DateTime DataOd { get; set; }
        public virtual DateTime DataDo { get; set; }
        public virtual decimal Kwota { get; set; }
        public virtual int LimitFaktur { get; set; }
        public virtual decimal KwotaFvatPonadLimit { get; set; }
        public virtual decimal KwotaEtat { get; set; }
        public virtual decimal KwotaZlecenie { get; set; }
        public virtual IList<PlatnosciKntZakres> Zakresy { get; set; } = new List<PlatnosciKntZakres>();
    }
}
