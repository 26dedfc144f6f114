namespace Common.Enums
{
    /// <summary>
    /// Where a scanned document stands: read by the OCR, downloaded from a service, approved,
    /// corrected or left out of posting.
    /// </summary>
    public enum DaneFakturyStatus
    {
        OPEN,
        TRANSFERRED_TO_SCANNER,
        PobranieZApi,
        PobranoPrzezApiEva,
        BladPobraniaZApiEva,
        Zatwierdzono,
        CorrectMode,
        SttorZatwierdzono,
        ExcludeFromPrinting
    }
}
