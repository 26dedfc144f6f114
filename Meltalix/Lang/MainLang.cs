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

        /// <summary>
        /// Ends with a colon because the missing fields are listed after it; the second part of
        /// this message closes it.
        /// </summary>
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

        /// <summary>
        /// Contains {0}, so it must go through string.Format with the directory path.
        /// </summary>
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
            public static string select_registr_sales
        {
            get { return "Wybierz rejestr sprzedaży"; }
        }

        public static string select_position_to_divide
        {
            get { return "Zaznacz pozycję do podziału"; }
        }

        public static string position_divided
        {
            get { return "Pozycja została już podzielona"; }
        }

        /// <summary>
        /// Phrased as a yes/no question; a yes answer saves the document despite the duplicate.
        /// </summary>
        public static string doc_name_exist_fk_quest
        {
            get { return "Dokument o tym numerze i kontrahencie istnieje już w programie. Zapisać mimo to?"; }
        }

        /// <summary>
        /// Phrased as a yes/no question; a yes answer saves the document outside the working
        /// period.
        /// </summary>
        public static string doc_date_no_period_quest
        {
            get { return "Okres VAT dokumentu jest inny niż okres roboczy. Zapisać mimo to?"; }
        }

        public static string error
        {
            get { return "Błąd"; }
        }

        public static string category_add_customer_info
        {
            get { return "Wybierz kategorię i kontrahenta"; }
        }

        /// <summary>
        /// {0} is the category and {1} the customer; the arguments must be passed in that order.
        /// </summary>
        public static string category_add_customer_quest
        {
            get { return "Przypisać kategorię {0} kontrahentowi {1}?"; }
        }

        public static string category_add_customer
        {
            get { return "Kategoria została przypisana kontrahentowi"; }
        }

        public static string error_category_add
        {
            get { return "Błąd przypisania kategorii"; }
        }

        public static string InvoiceNoItems
        {
            get { return "Faktura nie ma pozycji"; }
        }

        /// <summary>
        /// {0} is the invoice currency; a yes answer keeps the internal documents in it.
        /// </summary>
        public static string SelectDefaultCurrencySaveDifferent
        {
            get { return "Faktura jest w walucie {0}; dokumenty wewnętrzne zostaną zapisane w tej walucie. Kontynuować?"; }
        }

        public static string amount_gt_0
        {
            get { return "Kwota płatności musi być większa od zera"; }
        }

        public static string customer_check
        {
            get { return "Wybierz kontrahenta z bazy programu"; }
        }

        public static string enter_payment
        {
            get { return "Dodaj płatność"; }
        }

        /// <summary>
        /// {0} is the text that failed to parse as an amount.
        /// </summary>
        public static string error_convert_amount
        {
            get { return "Nie można odczytać kwoty {0}"; }
        }

        public static string error_no_get_sales_retrieve
        {
            get { return "Brak ewidencji sprzedaży dla zapisu powiązanego"; }
        }

        public static string invoice_number_empty
        {
            get { return "Podaj numer faktury"; }
        }

        public static string select_doc_definition
        {
            get { return "Wybierz definicję dokumentu"; }
        }

        public static string select_status_entity
        {
            get { return "Wybierz status podmiotu"; }
        }

        public static string select_typ_entity
        {
            get { return "Wybierz rodzaj podmiotu"; }
        }

        public static string select_type_transaction
        {
            get { return "Wybierz rodzaj transakcji"; }
        }

        public static string select_vat_rate
        {
            get { return "Wybierz stawkę VAT pozycji"; }
        }

        /// <summary>
        /// {0} is the customer name.
        /// </summary>
        public static string customer_name_no_database
        {
            get { return "Brak klienta {0} w bazie programu"; }
        }

        /// <summary>
        /// {0} is the customer name.
        /// </summary>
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
            // {0} identifies the document already present.
            get { return "Dokument {0} znajduje się już w bazie"; }
        }
    }
}
