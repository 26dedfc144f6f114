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
        ExcludeFromPrinting,
        /// <summary>
        /// Not read by the OCR yet.
        /// </summary>
        NoAnaylized,
        /// <summary>
        /// Read and checked by the OCR.
        /// </summary>
        SkanDokCorrect,
        /// <summary>
        /// Read but its export to the spreadsheet failed the check.
        /// </summary>
        NotCorrectExportXL,
        /// <summary>
        /// Saved in the accounting program.
        /// </summary>
        Przetworzony,
        /// <summary>
        /// Posted in the accounting program.
        /// </summary>
        Zaksiegowany
    }
}
