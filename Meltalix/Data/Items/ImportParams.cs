namespace Meltalix.Data.Items
{
    /// <summary>
    /// Settings of an import of online invoices into the accounting program.
    /// </summary>
    public class ImportParams
    {
        /// <summary>
        /// Description given to every imported entry.
        /// </summary>
        public string Opis { get; set; } = string.Empty;
        public int? RejestrId { get; set; }
        public int? KategoriaId { get; set; }
        /// <summary>
        /// Acronym given to buyers that are persons without an identifier.
        /// </summary>
        public string AkronimOsFizyczna { get; set; } = string.Empty;
        /// <summary>
        /// 0: every listed invoice, otherwise the selected ones.
        /// </summary>
        public int RodzajZanzacznia { get; set; }
    }
}
