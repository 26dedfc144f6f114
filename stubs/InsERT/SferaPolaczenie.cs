// Stand-in for the SQL Server connection the InsERT nexo SDK's session hands out: a connection to
// the company database's SQLite file (Mono.Data.Sqlite). The caller's T-SQL stays as written; its
// commands drop the "[database].[ModelDanychContainer]." prefix of the table names, which SQLite
// cannot parse, before they run.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace InsERT.Moria.Sfera
{
    public sealed class SferaPolaczenie : DbConnection
    {
        private readonly SqliteConnection inner;

        public SferaPolaczenie(string plik)
        {
            inner = new SqliteConnection("Data Source=" + plik + ";Version=3");
        }

        public override string ConnectionString { get => inner.ConnectionString; set => inner.ConnectionString = value; }
        public override string Database => inner.Database;
        public override string DataSource => inner.DataSource;
        public override string ServerVersion => inner.ServerVersion;
        public override ConnectionState State => inner.State;
        public override void ChangeDatabase(string databaseName) { }
        public override void Close() => inner.Close();
        public override void Open() => inner.Open();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction();
        protected override DbCommand CreateDbCommand() => new SferaPolecenie(this, inner.CreateCommand());

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public sealed class SferaPolecenie : DbCommand
    {
        private static readonly Regex Kontener = new Regex(@"\[(?:[^\]]|\]\])*\]\.\[ModelDanychContainer\]\.", RegexOptions.IgnoreCase);
        private readonly SferaPolaczenie connection;
        private readonly DbCommand inner;
        private string text;

        public SferaPolecenie(SferaPolaczenie connection, DbCommand inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public override string CommandText
        {
            get => text;
            set
            {
                text = value;
                inner.CommandText = value == null ? null : Kontener.Replace(value, "");
            }
        }

        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get => connection; set { } }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = value; }
        public override void Cancel() => inner.Cancel();
        public override int ExecuteNonQuery() => inner.ExecuteNonQuery();
        public override object ExecuteScalar() => inner.ExecuteScalar();
        public override void Prepare() => inner.Prepare();
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => inner.ExecuteReader(behavior);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
