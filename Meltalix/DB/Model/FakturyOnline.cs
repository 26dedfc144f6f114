using Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// An invoice taken from the online invoice service, waiting for import into the accounting program.
    /// </summary>
    public class FakturyOnline
    {
        public virtual int ID { get; set; }
        public virtual string Id_mob { get; set; }
        public virtual string NazwaKnt { get; set; }
        public virtual string NIPKnt { get; set; }
        public virtual string Waluta { get; set; }
        public virtual Identyfikator? Identyfikator { get; set; }
        public virtual FakturyOnlineFlag FakturyOnlineFlag { get; set; }
        public virtual string UserImport { get; set; }
        public virtual string Numer { get; set; }
        public virtual DateTime? DataWystawienia { get; set; }
        public virtual DateTime? DataSprzedazy { get; set; }
        public virtual decimal? WalutaKurs { get; set; }
        /// <summary>
        /// GTU codes of the invoice, joined by '|'.
        /// </summary>
        public virtual string KodyGTU { get; set; }
        /// <summary>
        /// VAT procedure codes of the invoice, joined by '|'.
        /// </summary>
        public virtual string ProceduryVat { get; set; }
        public virtual IList<PozycjeVatOnline> PozycjeVatOnline { get; set; } = new List<PozycjeVatOnline>();
        /// <summary>
        /// The client the invoice was issued for.
        /// </summary>
        public virtual Kontrahenci Kontrahenci { get; set; }
        public virtual string UlicaKnt { get; set; }
        public virtual string NrDomuKnt { get; set; }
        public virtual string NrLokaluKnt { get; set; }
        public virtual string MiejscowoscKnt { get; set; }
        public virtual string KodPocztowyKnt { get; set; }
        public virtual string PocztaKnt { get; set; }
        /// <summary>
        /// ISO code of the buyer's country.
        /// </summary>
        public virtual string KntIso { get; set; }
        /// <summary>
        /// Id of the invoice's entry in the accounting program, once imported.
        /// </summary>
        public virtual string IdFk { get; set; }
        public virtual DateTime? TerminPlatnosci { get; set; }
        public virtual MetodaPlatnosciFvatOnline? MetodaPlatnosci { get; set; }
        public virtual string MiejsceWystawienia { get; set; }
        /// <summary>
        /// The kind of the document, as the service names it.
        /// </summary>
        public virtual string Typ { get; set; }
        public virtual string Notatki { get; set; }
        public virtual bool Zaplacono { get; set; }
        public virtual bool Zatwierdzona { get; set; }
        /// <summary>
        /// Totals of the lines, in the invoice currency as the lines show them.
        /// </summary>
        public virtual decimal NettoRazem => PozycjeVatOnline.Sum(p => p.WartoscNettoWaluta ?? 0);
        public virtual decimal VatRazem => PozycjeVatOnline.Sum(p => p.WartoscVatWaluta ?? 0);
        public virtual decimal BruttoRazem => PozycjeVatOnline.Sum(p => p.WartoscBruttoWaluta ?? 0);
    }
}
