namespace Common.Konektor.Classes
{
    /// <summary>
    /// One row of a file imported by the connector.
    /// </summary>
    public class Dane
    {
        public string NIP { get; set; } = string.Empty;
    }
}
