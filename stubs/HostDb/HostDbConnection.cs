// Stand-in for the accounting host's SQL Server databases: a connection to the stand-in's SQLite
// file whose commands adapt the T-SQL given them (HostDatabase.Adapt, or the adapter its maker
// hands in) before they run.
using System;
using System.Data;
using System.Data.Common;

public sealed class HostDbConnection : DbConnection
{
    private readonly DbConnection inner;
    private readonly Func<string, string> adapt;

    public HostDbConnection(DbConnection inner, Func<string, string> adapt = null)
    {
        this.inner = inner;
        this.adapt = adapt ?? HostDatabase.Adapt;
    }

    internal string Adapt(string sql) => sql == null ? null : adapt(sql);

    public override string ConnectionString { get => inner.ConnectionString; set => inner.ConnectionString = value; }
    public override string Database => inner.Database;
    public override string DataSource => inner.DataSource;
    public override string ServerVersion => inner.ServerVersion;
    public override ConnectionState State => inner.State;
    public override void ChangeDatabase(string databaseName) { }
    public override void Close() => inner.Close();

    public override void Open()
    {
        if (inner.State != ConnectionState.Open)
        {
            inner.Open();
        }
    }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction();
    protected override DbCommand CreateDbCommand() => new HostDbCommand(this, inner.CreateCommand());

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            inner.Dispose();
        }

        base.Dispose(disposing);
    }
}
