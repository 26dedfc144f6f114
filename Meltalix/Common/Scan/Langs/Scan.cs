/*
 * Static getters return fixed Polish texts for the scanned-documents module, with no shared state.
 * Some are composite format strings that callers must fill through string.Format with the argument
 * counts noted below.
 */
namespace Common.Scan.Langs
{
    /// <summary>
    /// Texts of the scanned-documents module.
    /// </summary>
    public static class Scan
    {
        public static string msgInfo_6
        {
            get { return "Usługa odczytu dokumentów (OCR) jest zatrzymana"; }
        }

        public static string msgInfo_8
        {
            // Counterpart of msgInfo_9: this text removes the marker that msgInfo_9 sets.
            get { return "Cofnij oznaczenie: nie księgować"; }
        }

        public static string msgInfo_9
        {
            get { return "Oznacz: nie księgować"; }
        }

        /// <summary>
        /// Hours, minutes, documents entered, average recognition.
        /// </summary>
        public static string msgInfo_11
        {
            // Needs four arguments. {1:00} pads minutes to two digits, so 2 and 5 give "2:05". A
            // percent sign follows {3}, so pass a plain number.
            get { return "Czas pracy: {0}:{1:00} | Wprowadzono: {2} | Średnie rozpoznanie: {3}%"; }
        }

        /// <summary>
        /// Files waiting for the OCR, rows on the list.
        /// </summary>
        public static string msgInfo_12
        {
            // Two arguments: 3 and 10 give "Pliki do odczytu: 3 | Dokumentów na liście: 10".
            get { return "Pliki do odczytu: {0} | Dokumentów na liście: {1}"; }
        }

        public static string CzyNaPEwnoPobracDocZEva
        {
            get { return "Czy na pewno pobrać dokumenty z EVA?"; }
        }

        public static string DokumentowNaLiscie
        {
            // Has no placeholder and ends with a colon, so the caller appends the count.
            get { return "Dokumentów na liście:"; }
        }

        /// <summary>
        /// Document number, count.
        /// </summary>
        public static string PobieranieDokLokalnie
        {
            // {0} is the current position and {1} the total: 4 and 12 give "Pobieranie dokumentu 4
            // z 12".
            get { return "Pobieranie dokumentu {0} z {1}"; }
        }

        public static string ZaczynamDzialanie
        {
            get { return "Rozpoczynam pobieranie"; }
        }

        public static string PobieranieZBazyMeltalix
        {
            get { return "Pobrano dokumenty"; }
        }

        public static string Firma
        {
            get { return "Firma:"; }
        }

        public static string ZmienionoDaneFaktury
        {
            get { return "Zmieniono dane faktury"; }
        }
    }
}
