/*
 * A client's tax-parameter entry: its kind of business, its income tax rule and, for a
 * partnership, each partner's own rule.
 */
using Common.Enums;
using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// Tax parameters of a client; StatusHistoryczny 1 marks the current entry.
    /// </summary>
    public class PodatnikParametry
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Kontrahent { get; set; }
        public virtual int StatusHistoryczny { get; set; }
        public virtual RodzajDzialalnosci? StatusPodatnika { get; set; }
        public virtual PodatekDochodowy? PodatekZasada { get; set; }
        /// <summary>
        /// A new entry starts with an empty list rather than null.
        /// </summary>
        public virtual IList<PodatnikWspolnik> PodatnikWspolnicy { get; set; } = new List<PodatnikWspolnik>();
    }
}
