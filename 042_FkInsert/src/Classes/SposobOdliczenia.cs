namespace Fk.Insert.Classes
{
    /// <summary>
    /// How the VAT of a register entry is deducted, by its index in the program's list.
    /// </summary>
    public enum SposobOdliczenia
    {
    }
}
