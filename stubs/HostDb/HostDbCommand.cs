// Stand-in for the accounting host's SQL Server databases: a command on the stand-in's SQLite file
// that keeps the T-SQL as the code wrote it and runs it as its connection adapts it.
using System.Data;
using System.Data.Common;

public sealed class HostDbCommand : DbCommand
{
    private readonly HostDbConnection connection;
    private readonly DbCommand inner;
    private string text;

    public HostDbCommand(HostDbConnection connection, DbCommand inner)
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
            inner.CommandText = connection.Adapt(value);
        }
    }

    public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
    public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
    public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
    public override bool DesignTimeVisible { get; set; }
    /// <summary>
    /// Whatever connection is assigned is ignored here and the command stays on the connection it
    /// was created with, unlike SqlCommand, which takes the new connection.
    /// </summary>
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
