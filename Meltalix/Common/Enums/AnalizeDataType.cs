namespace Common.Enums
{
    /// <summary>
    /// A piece of the invoice the OCR reads; the document window marks the field that shows it.
    /// </summary>
    public enum AnalizeDataType
    {
        FvatNr,
        Kontrahent,
        FormaPlatnosci,
        NumerRejestru,
        FvatDate,
        TerminDate
    }
}
