namespace Common.Enums
{
    /// <summary>
    /// Kind of tax identifier of an online invoice buyer.
    /// </summary>
    public enum Identyfikator
    {
        NIP,
        Pesel,
        Zagraniczny,
        Inny
    }
}
