namespace Common.Enums
{
    /// <summary>
    /// Kind of database server a connection setting points to.
    /// </summary>
    public enum DbType
    {
        Sql
    }
}
