namespace Meltalix.Data.Items
{
    /// <summary>
    /// A printout template of the accounting program.
    /// </summary>
    public class WydrukDaneClass
    {
        public string Id { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;

        public override string ToString()
        {
            return Nazwa;
        }
    }
}
