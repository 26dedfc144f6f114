namespace Fk.Insert.Classes
{
    /// <summary>
    /// Special case of a register entry's VAT.
    /// </summary>
    public enum PrzypadekSzczegolny
    {
        NieDotyczy
    }
}
