using Meltalix.DB.Model;

namespace Meltalix.DB.Extensions
{
    /// <summary>
    /// A user with the name shown in lists.
    /// </summary>
    public class UserExt
    {
        public Users User { get; set; }

        public string UserName => User.Name;
    }
}
