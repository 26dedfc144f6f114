// The host's stand-in: the company and configuration connections, both on the stand-in database
// (stubs/HostDb, the SQLite file named by the App.config setting HostDb).
using System.Data;
using Optima.Core.Abstractions;

namespace OptimaCore.Example.Host
{
    public class HostDbConnectionFactory : IOptimaDbConnectionFactory
    {
        private readonly HostDatabase database;

        public HostDbConnectionFactory(HostDatabase database)
        {
            this.database = database;
        }

        public IDbConnection CreateConfigConnection() => database.OpenConnection();

        public IDbConnection CreateCompanyConnection() => database.OpenConnection();
    }
}
