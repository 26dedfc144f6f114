using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// One working session of a user on a client's documents: its counts and times.
    /// </summary>
    public class Statystyki
    {
        public virtual int ID { get; set; }
        public virtual TypStatystyk Typ { get; set; }
        /// <summary>
        /// NIP of the client's company.
        /// </summary>
        public virtual string Kontrahent { get; set; }
        public virtual string User { get; set; }
        public virtual DateTime CzasLogowania { get; set; }
        public virtual DateTime CzasWylogowania { get; set; }
        public virtual int IloscFakturDoWpr { get; set; }
        public virtual int IloscFakturWprowadzonych { get; set; }
        public virtual int IloscFakturPoprawionych { get; set; }
        /// <summary>
        /// Time spent editing documents, as TimeSpan text.
        /// </summary>
        public virtual string EfektywnyCzasPracy { get; set; }
    }
}
