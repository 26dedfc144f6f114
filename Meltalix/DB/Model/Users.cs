using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A user of the desktop program.
    /// </summary>
    public class Users
    {
        public virtual int ID { get; set; }
        public virtual string Name { get; set; }
        /// <summary>
        /// New users start active.
        /// </summary>
        public virtual bool Aktywny { get; set; } = true;
        /// <summary>
        /// Both lists start empty and never null, so items can be added to a new user at once.
        /// </summary>
        public virtual IList<LoginApp> LoginApp { get; set; } = new List<LoginApp>();
        public virtual IList<NieobecnosciPrac> NieobecnosciPrac { get; set; } = new List<NieobecnosciPrac>();
    }
}
