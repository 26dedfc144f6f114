/*
 * Holds data-store database connection details as passed. UseIntegratedLogin is given explicitly
 * and does not depend on the login or password values.
 */
namespace Optima.Printing.Parameters
{
    public class DataStoreDatabaseInfo
    {
        public DataStoreDatabaseInfo(string server, string database, string login, string password, bool useIntegratedLogin)
        {
            Server = server;
            Database = database;
            Login = login;
            Password = password;
            UseIntegratedLogin = useIntegratedLogin;
        }

        public string Server { get; }
        public string Database { get; }
        public bool UseIntegratedLogin { get; }
        public string Login { get; }
        public string Password { get; }
    }
}
