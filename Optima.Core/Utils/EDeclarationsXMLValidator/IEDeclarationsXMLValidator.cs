namespace Optima.Utils.EDeclarationsXMLValidator
{
    /// <summary>
    /// Both methods return their result as a string.
    /// </summary>
    public interface IEDeclarationsXMLValidator
    {
        /// <summary>
        /// Walidacja XML oraz deklaracji
        /// </summary>
        /// <param name="xml">Zawartość wyeksportowanego pliku</param>
        string Validate(string xml, object deklaracja);
        /// <summary>
        /// Walidacja XML oraz deklaracji w trybie offline
        /// </summary>
        /// <param name="xml">Zawartość wyeksportowanego pliku</param>
        /// <param name="xsd">Zawartość schematu deklaracji</param>
        string ValidateOffline(string xml, string xsd, object deklaracja);
    }
}
