/*
 * Exposes localized strings for the dynamic language through static properties backed by one
 * lazily created ResourceManager. Each property looks up the resource whose key equals the
 * property's own name. Lookups use the culture set through Culture, or the current UI culture
 * while that is null. Every member that returns data is static, so setting Culture changes the
 * language of all these strings process-wide.
 */
namespace Optima.Utils.DynamicLanguage
{
    /// <summary>
    /// DebuggerNonUserCode keeps the debugger from stepping into these members; GeneratedCode marks
    /// them as produced by the strongly typed resource builder.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    internal class DynamicLanguageResources
    {
        /// <summary>
        /// Cached ResourceManager, which stays null until the ResourceManager property is first
        /// read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture used for every lookup; while it is null, GetString uses the current thread's UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal constructor; all lookups go through static members, so no instance is needed.
        /// </summary>
        internal DynamicLanguageResources()
        {
        }

        /// <summary>
        /// EditorBrowsable Advanced hides this member from default code-completion lists.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first read and cached in resourceMan, so later reads reuse the same
                // manager.
                if (resourceMan == null)
                {
                    // The base name must match the manifest name of the embedded resources in this
                    // class's assembly, otherwise lookups fail with
                    // MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Utils.DynamicLanguage.DynamicLanguageResources", typeof(DynamicLanguageResources).Assembly);
                }

                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // Setting this affects all following lookups from every caller, since the field is
            // static.
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each property reads the resource anew on every access, through the current Culture. A
        /// key absent from the resources makes GetString return null.
        /// </summary>
        internal static string Blad_parsowania_nieoczekiwana_fraza_w_wyrazeniu => ResourceManager.GetString("Blad_parsowania_nieoczekiwana_fraza_w_wyrazeniu", resourceCulture);

        internal static string Brak_zakonczenia_definicji_parametru_dynamicznego => ResourceManager.GetString("Brak_zakonczenia_definicji_parametru_dynamicznego", resourceCulture);

        internal static string Brak_zakonczenia_deklaracji_parametru_dynamicznego => ResourceManager.GetString("Brak_zakonczenia_deklaracji_parametru_dynamicznego", resourceCulture);

        internal static string Brak_zakonczenia_odwolania_do_parametru_dynamicznego => ResourceManager.GetString("Brak_zakonczenia_odwolania_do_parametru_dynamicznego", resourceCulture);

        internal static string Brak_zakonczenia_wyrazenia => ResourceManager.GetString("Brak_zakonczenia_wyrazenia", resourceCulture);

        internal static string Brakujacy_apostrof => ResourceManager.GetString("Brakujacy_apostrof", resourceCulture);

        internal static string Brakujacy_delimiter_tekstu => ResourceManager.GetString("Brakujacy_delimiter_tekstu", resourceCulture);

        internal static string Koniec_wyrażenia => ResourceManager.GetString("Koniec_wyrażenia", resourceCulture);

        /// <summary>
        /// Short keys such as Nie and Tak use the same lookup as the longer ones, and no property
        /// caches its string.
        /// </summary>
        internal static string Nie => ResourceManager.GetString("Nie", resourceCulture);

        internal static string Niedokończone_wyrażenie => ResourceManager.GetString("Niedokończone_wyrażenie", resourceCulture);

        internal static string Nieoczekiwany_znak_w_wyrażeniu => ResourceManager.GetString("Nieoczekiwany_znak_w_wyrażeniu", resourceCulture);

        /// <summary>
        /// Long keys are split into concatenated literals that join to exactly the property name.
        /// Renaming a key in the resources needs the literal changed to match.
        /// </summary>
        internal static string Niepoprawna_definicja_parametru_dynamicznego_brak_nawiasu_otwierajacego_format_parametru_typu_O_lub_R => ResourceManager.GetString("Niepoprawna_definicja_parametru_dynamicznego_brak_nawiasu_otwierajacego_format_parametru_typu" +
                    "_O_lub_R",
                    resourceCulture);

        internal static string Niepoprawna_definicja_parametru_dynamicznego_brak_nawiasu_zamykajacego_format_parametru_typu_O_lub_R => ResourceManager.GetString("Niepoprawna_definicja_parametru_dynamicznego_brak_nawiasu_zamykajacego_format_parametru" +
                    "_typu_O_lub_R",
                    resourceCulture);

        internal static string Niepoprawna_definicja_parametru_dynamicznego_brak_pierwszego_elementu_Dwukropek => ResourceManager.GetString("Niepoprawna_definicja_parametru_dynamicznego_brak_pierwszego_elementu_Dwukropek",
                    resourceCulture);

        internal static string Niepoprawna_definicja_parametru_dynamicznego_brak_pierwszego_elementu_Pipe => ResourceManager.GetString("Niepoprawna_definicja_parametru_dynamicznego_brak_pierwszego_elementu_Pipe", resourceCulture);

        internal static string Niepoprawna_definicja_parametru_dynamicznego_brak_sekwencji_rozpoczęcia_definicji => ResourceManager.GetString("Niepoprawna_definicja_parametru_dynamicznego_brak_sekwencji_rozpoczęcia_definicji",
                    resourceCulture);

        internal static string Niepoprawna_definicja_parametru_dynamicznego_brak_zakonczenia => ResourceManager.GetString("Niepoprawna_definicja_parametru_dynamicznego_brak_zakonczenia", resourceCulture);

        internal static string Niepoprawna_definicja_parametru_dynamicznego_pusty_prompt => ResourceManager.GetString("Niepoprawna_definicja_parametru_dynamicznego_pusty_prompt", resourceCulture);

        internal static string Niepoprawna_deklaracja_zmiennej_tekstowej_brak_konca_deklaracji => ResourceManager.GetString("Niepoprawna_deklaracja_zmiennej_tekstowej_brak_konca_deklaracji", resourceCulture);

        internal static string Niepoprawna_deklaracja_zmiennej_tekstowej_brak_poczatku_nazwy_zmiennej => ResourceManager.GetString("Niepoprawna_deklaracja_zmiennej_tekstowej_brak_poczatku_nazwy_zmiennej", resourceCulture);

        internal static string Niepoprawna_deklaracja_zmiennej_tekstowej_brak_separatora_nazwy_zmiennej_od_jej_wartosci => ResourceManager.GetString("Niepoprawna_deklaracja_zmiennej_tekstowej_brak_separatora_nazwy_zmiennej_od_jej_warto" +
                    "sci",
                    resourceCulture);

        internal static string Niepoprawne_odwolanie_do_zmiennej_tekstowej_brak_konca_odwolania => ResourceManager.GetString("Niepoprawne_odwolanie_do_zmiennej_tekstowej_brak_konca_odwolania", resourceCulture);

        internal static string PozycjaBrak => ResourceManager.GetString("PozycjaBrak", resourceCulture);

        internal static string Tak => ResourceManager.GetString("Tak", resourceCulture);
    }
}
