namespace Fk.Insert
{
    /// <summary>
    /// Special income-tax case of an InsERT GT purchase entry.
    /// </summary>
    public enum PrzypadekSzczegolnyPit
    {
        NieDotyczy,
        SamochodOsobowy75,
        SamochodOsobowy20
    }
}
