namespace Meltalix.Data.Items
{
    /// <summary>
    /// An owner (partner) of the signed-in company.
    /// </summary>
    public class Wspolnik
    {
        public string Imie { get; set; } = string.Empty;
        public string Nazwisko { get; set; } = string.Empty;
        public string PESEL { get; set; } = string.Empty;
    }
}
