/*
 * Holds license server connection details; integrated login is derived from the credentials rather
 * than passed in.
 */
namespace Optima.Printing.Parameters
{
    public class LicenseServerInfo
    {
        public LicenseServerInfo(string server, string key, string login, string password)
        {
            // True only when both login and password are null or empty. For example, login "x"
            // with password "" gives false.
            UseIntegratedLogin = string.IsNullOrEmpty(login) && string.IsNullOrEmpty(password);
            Server = server;
            Key = key;
            Login = login;
            Password = password;
        }

        /// <summary>
        /// Passes empty credentials, so UseIntegratedLogin is always true for this constructor.
        /// </summary>
        public LicenseServerInfo(string server, string key)
            : this(server, key, string.Empty, string.Empty)
        {
        }

        public bool UseIntegratedLogin { get; }
        public string Server { get; }
        public string Key { get; }
        public string Login { get; }
        public string Password { get; }
    }
}
