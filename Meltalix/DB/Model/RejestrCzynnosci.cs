using System;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// An extra service done for a client in a month, with its time in minutes.
    /// </summary>
    public class RejestrCzynnosci
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Kontrahent { get; set; }
        public virtual Cennik Cennik { get; set; }
        public virtual DateTime Okres { get; set; }
        public virtual decimal CzasTrwania { get; set; }
    }
}
