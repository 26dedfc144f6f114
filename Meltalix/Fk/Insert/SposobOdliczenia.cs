namespace Fk.Insert
{
    /// <summary>
    /// How the VAT of a purchase entry is deducted: in full, in proportion, or not at all.
    /// </summary>
    public enum SposobOdliczenia
    {
        Calkowite,
        Proporcjonalne,
        BezOdliczenia
    }
}
