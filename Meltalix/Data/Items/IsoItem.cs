namespace Meltalix.Data.Items
{
    /// <summary>
    /// A country with its ISO codes and whether it is an EU member.
    /// </summary>
    public class IsoItem
    {
        public string Iso2 { get; set; } = string.Empty;
        public string Iso3 { get; set; } = string.Empty;
        public string Panstwo { get; set; } = string.Empty;
        public bool IsUE { get; set; }
    }
}
