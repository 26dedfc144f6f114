using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A receivable of a client taken from the accounting program into debt collection.
    /// </summary>
    public class SchematWindFakturaFk
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Kontrahent { get; set; }
        public virtual SchematWindykacji SchematWindykacji { get; set; }
        public virtual DokumentTyp TypDokumentu { get; set; }
        public virtual StatusFaktury StatusFaktury { get; set; }
        /// <summary>
        /// Keys of the event and of the invoice in the accounting program, held as text; they are
        /// not keys of this database.
        /// </summary>
        public virtual string ZdarzenieIdFk { get; set; }
        public virtual string FakturaIdFk { get; set; }
        public virtual string NumerFaktury { get; set; }
        public virtual DateTime DataWystawienia { get; set; }
        public virtual DateTime TerminPlatnosci { get; set; }
        /// <summary>
        /// The amount still owed on the invoice; TerminPlatnosci is the date it fell due.
        /// </summary>
        public virtual decimal PozostaloKwota { get; set; }
    }
}
