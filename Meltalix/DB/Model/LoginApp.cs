using System;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// One sign-in of a user: when, until when, and from where.
    /// </summary>
    public class LoginApp
    {
        public virtual int ID { get; set; }
        public virtual Users User { get; set; }
        public virtual DateTime LoginTime { get; set; }
        public virtual DateTime LogoutTime { get; set; }
        public virtual LoginType LoginType { get; set; }
    }
}
