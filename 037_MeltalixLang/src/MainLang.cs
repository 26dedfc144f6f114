namespace Meltalix.Lang
{
    /// <summary>
    /// Texts of the program shared by its parts.
    /// </summary>
    public static class MainLang
    {
        public static string ProgramUnsupport
        {
            get { return "Nieobsługiwany typ programu"; }
        }

        public static string program_unsupport_funct
        {
            get { return "Program księgowy nie obsługuje tej funkcji"; }
        }

        public static string doc_no_import
        {
            get { return "Brak dokumentów do importu"; }
        }

        public static string customer_no_database
        {
            get { return "Brak klienta w bazie programu dla tej firmy"; }
        }

        public static string AbyMocSieZalogowacUzupelnijNastepujaceDane
        {
            get { return "Aby móc się zalogować, uzupełnij w danych klienta:"; }
        }

        public static string AbyMocSieZalogowacUzupelnijNastepujaceDane2
        {
            get { return "Dane klienta uzupełnisz w kartotece klientów."; }
        }

        public static string customer_get_currently_read
        {
            get { return "Dokumenty klienta są właśnie odczytywane"; }
        }

        public static string no_directory
        {
            get { return "Brak katalogu {0}"; }
        }

        public static string select_row_delete
        {
            get { return "Zaznacz wiersze do usunięcia"; }
        }

        public static string delete_row_quest
        {
            get { return "Czy na pewno usunąć zaznaczone wiersze?"; }
        }

        public static string rows_delete
        {
            get { return "Usunięto zaznaczone wiersze"; }
        }

        public static string customer_name_no_database
        {
            get { return "Brak klienta {0} w bazie programu"; }
        }

        public static string customer_no_doc
        {
            get { return "Brak dokumentów klienta {0} w tym okresie"; }
        }

        public static string ZalogowanoDoKlienta
        {
            get { return "Zalogowano do klienta"; }
        }

        public static string ZalogujDoProgramuFk
        {
            get { return "[Zaloguj do firmy...]"; }
        }

        public static string doc_exist
        {
            get { return "Dokument {0} znajduje się już w bazie"; }
        }

        public static string error
        {
            get { return "Błąd"; }
        }
    }
}
