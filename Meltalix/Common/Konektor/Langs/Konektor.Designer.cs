namespace Common.Konektor.Langs {
    /// <summary>
    ///   Klasa zasobu wyszukiwania wyświetlanego tekstu, zastrzeżonego dla wersji itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą klasy StronglyTypedResourceBuilder
    // klasa za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie uruchom narzędzie Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Konektor {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Konektor() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używanej przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Common.Konektor.Langs.Konektor", typeof(Konektor).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania bieżącą właściwość CurrentUICulture wątku bieżącego dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej silnie typizowanej klasy zasobów.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd przy pobieraniu faktury {0}.
        /// </summary>
        public static string BladDodawaniaFaktury {
            get {
                return ResourceManager.GetString("BladDodawaniaFaktury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd dodawania kontrahenta: {0}.
        /// </summary>
        public static string BladDodawaniaKontrahenta {
            get {
                return ResourceManager.GetString("BladDodawaniaKontrahenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd dodawania kontrahenta: {0}.
        /// </summary>
        public static string BladPrzyPobieraniuKontrahenta {
            get {
                return ResourceManager.GetString("BladPrzyPobieraniuKontrahenta", resourceCulture);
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodaj do Optimy.
        /// </summary>
        public static string DodajDoFk {
            get {
                return ResourceManager.GetString("DodajDoFk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodano fakturę {0}.
        /// </summary>
        public static string DodanoFakture {
            get {
                return ResourceManager.GetString("DodanoFakture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodano nowgo kontrahenta do bazy optima o symbolu {0}.
        /// </summary>
        public static string DodanoKontrahenta {
            get {
                return ResourceManager.GetString("DodanoKontrahenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dokument jest juz przetworzony w programie K-Księgowość NIP ten znajduje sie w baze programu od ponad 5 lat. Dlatego nie mogę go ponownie dodać do systemu..
        /// </summary>
        public static string DokumentJestJuzPtrzetworzony {
            get {
                return ResourceManager.GetString("DokumentJestJuzPtrzetworzony", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dokument juz istnieje, ponowne dodanie nie jest możliwe!.
        /// </summary>
        public static string DokumentJuzIstnieje {
            get {
                return ResourceManager.GetString("DokumentJuzIstnieje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do UWAGA!
        ///Dokument znajduje się już w bazie danych, został zaimportowany do programu WEBCON System weryfikacji.
        ///Dodanie go ponownie wymaga wykonania szeregu czynności:
        ///1. Wymaga usunięcia niektórych informacji z bazy danych
        ///2. Wymaga usunięcia informacji o szczegółach faktury z programu Optima
        ///
        ///Czynności wykonuje właściciel systemu weryfikacji. Skontaktuj sie z właścicielem systemu..
        /// </summary>
        public static string DokumentZnajdujeSieWBazie {
            get {
                return ResourceManager.GetString("DokumentZnajdujeSieWBazie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Faktura.
        /// </summary>
        public static string Faktura {
            get {
                return ResourceManager.GetString("Faktura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa filtrowanie zawartości folderu ...
        /// </summary>
        public static string FiltowanieZawartosci {
            get {
                return ResourceManager.GetString("FiltowanieZawartosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Importuj dokumenty na Insert GT.
        /// </summary>
        public static string ImportDokumentowDoInsertGT {
            get {
                return ResourceManager.GetString("ImportDokumentowDoInsertGT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Importuj dokumenty do Symfonia Finanse i Księgowość.
        /// </summary>
        public static string ImportDokumentowDoSage {
            get {
                return ResourceManager.GetString("ImportDokumentowDoSage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Import na program ENOVA.
        /// </summary>
        public static string ImportEnova {
            get {
                return ResourceManager.GetString("ImportEnova", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Import.
        /// </summary>
        public static string ImportPrograssTitle {
            get {
                return ResourceManager.GetString("ImportPrograssTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Importuj dokumenty.
        /// </summary>
        public static string ImportujDokumenty {
            get {
                return ResourceManager.GetString("ImportujDokumenty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Importuj zapisy.
        /// </summary>
        public static string ImportujZapisy {
            get {
                return ResourceManager.GetString("ImportujZapisy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Koniec działania.
        /// </summary>
        public static string KoniecDzialania {
            get {
                return ResourceManager.GetString("KoniecDzialania", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Odblokuj fakturę.
        /// </summary>
        public static string OdblokujFakture {
            get {
                return ResourceManager.GetString("OdblokujFakture", resourceCulture);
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pobieranie dokumentu ».
        /// </summary>
        public static string PobieranieDokumentu {
            get {
                return ResourceManager.GetString("PobieranieDokumentu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pobierz dokumenty.
        /// </summary>
        public static string PobierzDokumenty {
            get {
                return ResourceManager.GetString("PobierzDokumenty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pobierz faktury.
        /// </summary>
        public static string PobierzFaktury {
            get {
                return ResourceManager.GetString("PobierzFaktury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr o numerze {0} istnieje już w bazie lub jest zablokowany i nie może zostać pobrany. Sprawdź stan w systemie..
        /// </summary>
        public static string RejestrIstniejeJuzWBAzie {
            get {
                return ResourceManager.GetString("RejestrIstniejeJuzWBAzie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr numer {0} został dodany..
        /// </summary>
        public static string RejestrNumerZostalDodany {
            get {
                return ResourceManager.GetString("RejestrNumerZostalDodany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr plików.
        /// </summary>
        public static string RejestrVAT {
            get {
                return ResourceManager.GetString("RejestrVAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa odblokowywanie zaimportowanych faktur ....
        /// </summary>
        public static string TrwaOdblokowywanieFaktur {
            get {
                return ResourceManager.GetString("TrwaOdblokowywanieFaktur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie danych z folderu ...
        /// </summary>
        public static string TrwaPobieranieDanych {
            get {
                return ResourceManager.GetString("TrwaPobieranieDanych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie dokumentow ....
        /// </summary>
        public static string TrwaPobieranieDokumentow {
            get {
                return ResourceManager.GetString("TrwaPobieranieDokumentow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Utworzono nowego kontrahenta.
        /// </summary>
        public static string UtworzonoKontrahenta {
            get {
                return ResourceManager.GetString("UtworzonoKontrahenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz ewidencję dla rejestrów sprzedaży.
        /// </summary>
        public static string WybierzEwidencjeSp {
            get {
                return ResourceManager.GetString("WybierzEwidencjeSp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz sposób płatności.
        /// </summary>
        public static string WybierzSposobZaplaty {
            get {
                return ResourceManager.GetString("WybierzSposobZaplaty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zaczynam działanie.
        /// </summary>
        public static string ZaczynamDzialanie {
            get {
                return ResourceManager.GetString("ZaczynamDzialanie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapisz do Insert.
        /// </summary>
        public static string ZapiszDoInsert {
            get {
                return ResourceManager.GetString("ZapiszDoInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapisz do EPP.
        /// </summary>
        public static string ZapiszDoPlikuEPP {
            get {
                return ResourceManager.GetString("ZapiszDoPlikuEPP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapisz do XL.
        /// </summary>
        public static string ZapiszDoPlikuXML {
            get {
                return ResourceManager.GetString("ZapiszDoPlikuXML", resourceCulture);
            }
        }

        public static string ZapiszDoSage
        {
            get
            {
                return ResourceManager.GetString("ZapiszDoSage", resourceCulture);
            }
        }
    }
}
