using Common.Enums;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A partner of a client that is a partnership.
    /// </summary>
    public class PodatnikWspolnik
    {
        public virtual int ID { get; set; }
        public virtual PodatnikParametry PodatnikParametry { get; set; }
        public virtual PodatekDochodowy? PodatekDochodowyZasada { get; set; }
    }
}
