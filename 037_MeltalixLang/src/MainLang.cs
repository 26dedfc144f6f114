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
    }
}
