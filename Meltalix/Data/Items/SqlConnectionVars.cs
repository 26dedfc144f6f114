using Common.Enums;
using Newtonsoft.Json;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// Connection settings of an accounting program's database server, kept as JSON in the
    /// program's configuration.
    /// </summary>
    public class SqlConnectionVars
    {
        public DbType DbType { get; set; }
        public string Server { get; set; } = string.Empty;
        public string DbName { get; set; } = string.Empty;
        public string User { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public bool WinAuth { get; set; }

        public SqlConnectionVars(DbType dbType)
        {
            this.DbType = dbType;
        }

        /// <summary>
        /// Fills the settings from their JSON; the database type given at creation stays.
        /// </summary>
        public void LoadJsonObject(string json)
        {
            var dbType = this.DbType;
            JsonConvert.PopulateObject(json, this);
            this.DbType = dbType;
        }
    }
}
