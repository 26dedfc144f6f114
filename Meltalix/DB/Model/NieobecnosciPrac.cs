using System;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// An absence (leave) of a user, from StartDate to EndDate.
    /// </summary>
    public class NieobecnosciPrac
    {
        public virtual int ID { get; set; }
        public virtual Users User { get; set; }
        public virtual DateTime StartDate { get; set; }
        public virtual DateTime EndDate { get; set; }
    }
}
