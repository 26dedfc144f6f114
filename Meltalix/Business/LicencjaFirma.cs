namespace Meltalix.Business
{
    /// <summary>
    /// The licence holder's data.
    /// </summary>
    public class LicencjaFirma
    {
        public string Nip { get; set; }
    }
}
