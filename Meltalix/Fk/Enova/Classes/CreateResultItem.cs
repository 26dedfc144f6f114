namespace Fk.Enova.Classes
{
    /// <summary>
    /// What posting a VAT register document gives back: the document's own number and the number
    /// enova gave it in its register.
    /// </summary>
    public class CreateResultItem
    {
        public string NrDokumentu { get; set; } = string.Empty;
        public string NrKsiegowy { get; set; } = string.Empty;
    }
}
