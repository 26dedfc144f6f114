namespace Common.Stats.Langs {
    /// <summary>
    ///   Klasa zasobu wymagająca rzutowania, używana do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // klasy za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik .ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Stats {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Stats() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Common.Stats.Langs.Stats", typeof(Stats).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Nadpisuje bieżącą właściwość CurrentUICulture wątku bieżącego dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej silnie typizowanej klasy zasobu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przed użyciem przynajmniej jednego raportu z bieżącym układem, należy jeden egzemplarz tego raportu zadrukować dla celów kalibracji..
        /// </summary>
        public static string alert1 {
            get {
                return ResourceManager.GetString("alert1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Analiza klienta.
        /// </summary>
        public static string AnalizaKlienta {
            get {
                return ResourceManager.GetString("AnalizaKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Czas pracy.
        /// </summary>
        public static string CzasPracy {
            get {
                return ResourceManager.GetString("CzasPracy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Czynności.
        /// </summary>
        public static string Czynnosci {
            get {
                return ResourceManager.GetString("Czynnosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Czynności z poza Meltalix.
        /// </summary>
        public static string CzynnosciPozostale {
            get {
                return ResourceManager.GetString("CzynnosciPozostale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data.
        /// </summary>
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string Drukuj {
            get {
                return ResourceManager.GetString("Drukuj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string Eksport {
            get {
                return ResourceManager.GetString("Eksport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Filtry.
        /// </summary>
        public static string Filtry {
            get {
                return ResourceManager.GetString("Filtry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Firma.
        /// </summary>
        public static string Firma {
            get {
                return ResourceManager.GetString("Firma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa generowanie raportu....
        /// </summary>
        public static string GenerowanieRaportu {
            get {
                return ResourceManager.GetString("GenerowanieRaportu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Generuj wykres.
        /// </summary>
        public static string GenerujWykres {
            get {
                return ResourceManager.GetString("GenerujWykres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Grupuj.
        /// </summary>
        public static string Grupuj {
            get {
                return ResourceManager.GetString("Grupuj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ilość dokumentów.
        /// </summary>
        public static string Ilosc_dok {
            get {
                return ResourceManager.GetString("Ilosc_dok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ilość dokumentów poprawionych (WB).
        /// </summary>
        public static string Ilosc_faktur_poprawionych {
            get {
                return ResourceManager.GetString("Ilosc_faktur_poprawionych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ilość dokumentów wprowadzonych (WB).
        /// </summary>
        public static string Ilosc_faktur_wprowadzonych {
            get {
                return ResourceManager.GetString("Ilosc_faktur_wprowadzonych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ilość faktur.
        /// </summary>
        public static string IloscFaktur {
            get {
                return ResourceManager.GetString("IloscFaktur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Inne.
        /// </summary>
        public static string Inne {
            get {
                return ResourceManager.GetString("Inne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Księgowanie dokumentów.
        /// </summary>
        public static string KsiegowanieDokumentow {
            get {
                return ResourceManager.GetString("KsiegowanieDokumentow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Logowanie do firmy.
        /// </summary>
        public static string LogowanieDoFirmy {
            get {
                return ResourceManager.GetString("LogowanieDoFirmy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zalogowany użytkownik.
        /// </summary>
        public static string LogowanieDoMeltalix {
            get {
                return ResourceManager.GetString("LogowanieDoMeltalix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nieobecność.
        /// </summary>
        public static string Nieobecnosc {
            get {
                return ResourceManager.GetString("Nieobecnosc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Okres.
        /// </summary>
        public static string Okres {
            get {
                return ResourceManager.GetString("Okres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Opcje.
        /// </summary>
        public static string Opcje {
            get {
                return ResourceManager.GetString("Opcje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie listy klientów....
        /// </summary>
        public static string PobieranieListyKlientow {
            get {
                return ResourceManager.GetString("PobieranieListyKlientow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokaż opisy.
        /// </summary>
        public static string PokazOpisy {
            get {
                return ResourceManager.GetString("PokazOpisy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Program FK.
        /// </summary>
        public static string ProgramFk {
            get {
                return ResourceManager.GetString("ProgramFk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Program Wylączony w niepoprawny sposób..
        /// </summary>
        public static string ProgramWylaczonyNieprawidlowo {
            get {
                return ResourceManager.GetString("ProgramWylaczonyNieprawidlowo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Średnie rozpoznanie.
        /// </summary>
        public static string SrednieRozpoznanie {
            get {
                return ResourceManager.GetString("SrednieRozpoznanie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegóły.
        /// </summary>
        public static string Szczegoly {
            get {
                return ResourceManager.GetString("Szczegoly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa generowanie wykresu....
        /// </summary>
        public static string TrwaGenerowanieWykresu {
            get {
                return ResourceManager.GetString("TrwaGenerowanieWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie wszystkie wymagane parametry zostały uzupełnione..
        /// </summary>
        public static string UzupelnijParametryWykresu {
            get {
                return ResourceManager.GetString("UzupelnijParametryWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Użytkownik.
        /// </summary>
        public static string Uzytkownik {
            get {
                return ResourceManager.GetString("Uzytkownik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zalogowany użytkownik.
        /// </summary>
        public static string UzytkownikPracuje {
            get {
                return ResourceManager.GetString("UzytkownikPracuje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wprowadź datę &quot;od&quot; oraz &quot;do&quot;..
        /// </summary>
        public static string WprowadzDateOdDo {
            get {
                return ResourceManager.GetString("WprowadzDateOdDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz klienta....
        /// </summary>
        public static string WybierzKlienta {
            get {
                return ResourceManager.GetString("WybierzKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz użytkownika....
        /// </summary>
        public static string WybierzUzytkownika {
            get {
                return ResourceManager.GetString("WybierzUzytkownika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wydajność dokumentów / minuta.
        /// </summary>
        public static string Wydajnosc_dok_min {
            get {
                return ResourceManager.GetString("Wydajnosc_dok_min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wydajność w formatkach / minuta.
        /// </summary>
        public static string Wydajnosc_formatka_dok_min {
            get {
                return ResourceManager.GetString("Wydajnosc_formatka_dok_min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wylogowanie użytkownika.
        /// </summary>
        public static string WylogowanieUzytkownika {
            get {
                return ResourceManager.GetString("WylogowanieUzytkownika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyloguj z programu ERP.
        /// </summary>
        public static string WylogujZProgramuERP {
            get {
                return ResourceManager.GetString("WylogujZProgramuERP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zakres dat.
        /// </summary>
        public static string ZakresDat {
            get {
                return ResourceManager.GetString("ZakresDat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zakres dat skanowania.
        /// </summary>
        public static string ZakresDatSkanowania {
            get {
                return ResourceManager.GetString("ZakresDatSkanowania", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zaloguj do programu ERP.
        /// </summary>
        public static string ZalogujDoProgramuERP {
            get {
                return ResourceManager.GetString("ZalogujDoProgramuERP", resourceCulture);
            }
        }
    }
}
