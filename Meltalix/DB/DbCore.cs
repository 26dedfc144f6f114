using Meltalix.App;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;
using System;
using System.IO;

namespace Meltalix.DB
{
    /// <summary>
    /// The program's own database: an SQLite file under the user's program folder, or where the
    /// MELTALIX_DB environment variable points. A new file gets the schema on first open.
    /// </summary>
    public static class DbCore
    {
        public static ISessionFactory SessionFactory { get; private set; }

        public static string DefaultDbPath
        {
            get
            {
                var path = System.Environment.GetEnvironmentVariable("MELTALIX_DB");
                return !string.IsNullOrEmpty(path) ? path : Path.Combine(MobConstants.PROGRAM_DATA_USER_DIR, "Meltalix.db");
            }
        }

        public static ISessionFactory Init(string dbPath)
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(dbPath));
            Directory.CreateDirectory(dir);
            bool newDb = !File.Exists(dbPath);

            var mapper = new ModelMapper();
            mapper.AddMappings(typeof(DbCore).Assembly.GetExportedTypes());

            var cfg = new Configuration();
            cfg.DataBaseIntegration(db =>
            {
                db.Driver<MonoSqliteDriver>();
                db.Dialect<SQLiteDialect>();
                db.ConnectionString = $"Data Source={dbPath};Version=3";
            });
            cfg.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());

            if (newDb)
            {
                new SchemaExport(cfg).Create(false, true);
            }

            SessionFactory = cfg.BuildSessionFactory();
            return SessionFactory;
        }

        /// <summary>
        /// A new session of the open database; the caller disposes it.
        /// </summary>
        public static ISession GetCurrentSession()
        {
            return SessionFactory.OpenSession();
        }
    }
}
