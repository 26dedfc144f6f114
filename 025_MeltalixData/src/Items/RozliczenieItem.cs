using System;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A payment that settles (part of) a settlement entry.
    /// </summary>
    public class RozliczenieItem
    {
        public int ID { get; set; }
        public string NumerDokumentu { get; set; } = string.Empty;
        public DateTime? Data { get; set; }
        public decimal Kwota { get; set; }
    }
}
