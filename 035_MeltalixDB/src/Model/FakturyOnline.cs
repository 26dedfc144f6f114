using Common.Enums;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// An invoice taken from the online invoice service, waiting for import into the accounting program.
    /// </summary>
    public class FakturyOnline
    {
        public virtual int ID { get; set; }
        public virtual string Id_mob { get; set; }
        public virtual string NazwaKnt { get; set; }
        public virtual string NIPKnt { get; set; }
        public virtual string Waluta { get; set; }
        public virtual Identyfikator? Identyfikator { get; set; }
        public virtual FakturyOnlineFlag FakturyOnlineFlag { get; set; }
        public virtual string UserImport { get; set; }
    }
}
