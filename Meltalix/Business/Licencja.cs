namespace Meltalix.Business
{
    /// <summary>
    /// The program's licence as the modules read it: the EVA service address given with it and the licence holder.
    /// Nothing loads a licence here, so the context holds an empty one.
    /// </summary>
    public class Licencja
    {
        public string ServiceEvaUrl { get; set; }
        /// <summary>
        /// The licence holder.
        /// </summary>
        public LicencjaFirma DaneFirmy { get; } = new LicencjaFirma();
    }
}
