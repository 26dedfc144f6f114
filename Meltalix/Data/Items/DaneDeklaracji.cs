/*
 * Groups a company record with its list of tax entries, the list starting empty.
 */
using Meltalix.DB.Model;
using System.Collections.Generic;

namespace Meltalix.Data.Items
{
    public class DaneDeklaracji
    {
        public Kontrahenci Firma { set; get; } = default!;
        public List<Podatek> Podatek { set; get; } = new List<Podatek>();
    }
}
