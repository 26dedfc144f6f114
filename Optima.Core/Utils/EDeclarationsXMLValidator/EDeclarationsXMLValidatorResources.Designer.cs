namespace Optima.Utils.EDeclarationsXMLValidator {
    /// <summary>
    ///   Klasa zasobów o określonym typie do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą narzędzia takiego jak program ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik .ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EDeclarationsXMLValidatorResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EDeclarationsXMLValidatorResources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używanej przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Utils.EDeclarationsXMLValidator.EDeclarationsXMLValidatorRe" +
                            "sources", typeof(EDeclarationsXMLValidatorResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej silnie typizowanej klasy zasobów.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Nie znaleziono węzła z programem Edek w pliku konfiguracyjnym.
        /// </summary>
        internal static string EDeklaracjeAppNotFound {
            get {
                return ResourceManager.GetString("EDeklaracjeAppNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; musi wynosić {1}.
        /// </summary>
        internal static string EDeklaracjeValidator_DlugoscMusiWynoscic {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_DlugoscMusiWynoscic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do dozwolone wartości: {0}.
        /// </summary>
        internal static string EDeklaracjeValidator_DokuszczalneWartosci {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_DokuszczalneWartosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Tag &quot;{0}&quot; w nieporawnym miejscu schematu XML...
        /// </summary>
        internal static string EDeklaracjeValidator_ElementWNieprawidlowymMiejscu {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_ElementWNieprawidlowymMiejscu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do ilość cyfr: {0}.
        /// </summary>
        internal static string EDeklaracjeValidator_IloscCyfr {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_IloscCyfr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do ilość cyfr po przecinku: {0}.
        /// </summary>
        internal static string EDeklaracjeValidator_IloscCyfrPoPrzecinku {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_IloscCyfrPoPrzecinku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; musi zawierać {1} znaków maksymalnie..
        /// </summary>
        internal static string EDeklaracjeValidator_MaksymalnaDlugosc {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_MaksymalnaDlugosc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do maksymalna ilość znaków: {0}.
        /// </summary>
        internal static string EDeklaracjeValidator_MaksymalnaDlugoscTekstu {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_MaksymalnaDlugoscTekstu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; musi zawierć {1} znaków minimalnie..
        /// </summary>
        internal static string EDeklaracjeValidator_MinimalnaDlugosc {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_MinimalnaDlugosc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do minimalna ilość znaków: {0}.
        /// </summary>
        internal static string EDeklaracjeValidator_MinimalnaDlugoscTekstu {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_MinimalnaDlugoscTekstu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; nieprawidłowa wartość w polu{1}.
        /// </summary>
        internal static string EDeklaracjeValidator_NiepoprawaWartoscWPolu {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_NiepoprawaWartoscWPolu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; nieuzupełnione pole{1}.
        /// </summary>
        internal static string EDeklaracjeValidator_NieuzupelnionePole {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_NieuzupelnionePole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do NIP-UE.
        /// </summary>
        internal static string EdeklaracjeValidator_NIP_UE {
            get {
                return ResourceManager.GetString("EdeklaracjeValidator_NIP_UE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; Wartość {1} nie zawiera się w wartościach dozwolonych..
        /// </summary>
        internal static string EDeklaracjeValidator_NR {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_NR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; musi być mniejsze lub równe {1}.
        /// </summary>
        internal static string EDeklaracjeValidator_WartoscMusiBycMniejszaLubRowna {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_WartoscMusiBycMniejszaLubRowna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; musi być mniejsze {1}.
        /// </summary>
        internal static string EDeklaracjeValidator_WartoscMusiBycMniejszaNiz {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_WartoscMusiBycMniejszaNiz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; musi być większe lub równe {1}.
        /// </summary>
        internal static string EDeklaracjeValidator_WartoscMusiBycWiekszaLubRowna {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_WartoscMusiBycWiekszaLubRowna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; musi być większe {1}.
        /// </summary>
        internal static string EDeklaracjeValidator_WartoscMusiBycWiekszaNiz {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_WartoscMusiBycWiekszaNiz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do &quot;{0}&quot; dodłóżność tekstu w polu{1}.
        /// </summary>
        internal static string EDeklaracjeValidator_WymagadaDlugoscTekstu {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_WymagadaDlugoscTekstu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do w załączniku.
        /// </summary>
        internal static string EDeklaracjeValidator_WZalaczniku {
            get {
                return ResourceManager.GetString("EDeklaracjeValidator_WZalaczniku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Załączniki powinny się znajdować na pierwszym poziomie definicji XML....
        /// </summary>
        internal static string EdeklaracjeValidator_ZalacznikDoZalacznika {
            get {
                return ResourceManager.GetString("EdeklaracjeValidator_ZalacznikDoZalacznika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Brak schematu EPUAP.
        /// </summary>
        internal static string EDelaracje_Validator_BrakSchematuEPUAP {
            get {
                return ResourceManager.GetString("EDelaracje_Validator_BrakSchematuEPUAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do adres email.
        /// </summary>
        internal static string EDelaracjeValidator_AdresEmail {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_AdresEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Błąd podczas pobierania danych - ERROR_CODE {0}, ERROR_DESC {1}.
        /// </summary>
        internal static string EDelaracjeValidator_BladPodczasPobieraniaDanychZSerwera {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_BladPodczasPobieraniaDanychZSerwera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Wystąpił błąd z definicją pliku XSD...
        /// </summary>
        internal static string EDelaracjeValidator_BladPodczasTworzeniaSchemyXsd {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_BladPodczasTworzeniaSchemyXsd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do cel złożenia.
        /// </summary>
        internal static string EDelaracjeValidator_CelZlozenia {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_CelZlozenia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Data.
        /// </summary>
        internal static string EDelaracjeValidator_Data {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Data i godzina.
        /// </summary>
        internal static string EDelaracjeValidator_DataIGodzina {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_DataIGodzina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Imię.
        /// </summary>
        internal static string EDelaracjeValidator_Imie {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Imie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Kod kraju.
        /// </summary>
        internal static string EDelaracjeValidator_Kod_kraju {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Kod_kraju", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Kod gminy.
        /// </summary>
        internal static string EDelaracjeValidator_KodGminy {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_KodGminy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Kod kraju.
        /// </summary>
        internal static string EDelaracjeValidator_KodKraju {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_KodKraju", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Kod pocztowy.
        /// </summary>
        internal static string EDelaracjeValidator_KodPocztowy {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_KodPocztowy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do KRS.
        /// </summary>
        internal static string EDelaracjeValidator_KRS {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_KRS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Kwartał.
        /// </summary>
        internal static string EDelaracjeValidator_Kwartal {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Kwartal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Liczba.
        /// </summary>
        internal static string EDelaracjeValidator_Liczba {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Liczba", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Liczba (wartość).
        /// </summary>
        internal static string EDelaracjeValidator_LiczbaWartosc {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_LiczbaWartosc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Miejscowość.
        /// </summary>
        internal static string EDelaracjeValidator_Miejscowosc {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Miejscowosc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Miesiąc.
        /// </summary>
        internal static string EDelaracjeValidator_Miesiac {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Miesiac", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Nazwa województwa, powiatu, gminy.
        /// </summary>
        internal static string EDelaracjeValidator_NazwaWojewodztwaPowiatuGminy {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NazwaWojewodztwaPowiatuGminy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Nazwisko.
        /// </summary>
        internal static string EDelaracjeValidator_Nazwisko {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Nazwisko", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do NIP.
        /// </summary>
        internal static string EDelaracjeValidator_NIP {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Numer akcyzowy.
        /// </summary>
        internal static string EDelaracjeValidator_NrAkcyzowy {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NrAkcyzowy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Numer budynku.
        /// </summary>
        internal static string EDelaracjeValidator_NrBudynku {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NrBudynku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Numer dokumentu tożsamości.
        /// </summary>
        internal static string EDelaracjeValidator_NrDokTozsamosci {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NrDokTozsamosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Numer dokumentu.
        /// </summary>
        internal static string EDelaracjeValidator_NrDokumentu {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NrDokumentu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Numer lokalu.
        /// </summary>
        internal static string EDelaracjeValidator_NrLokalu {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NrLokalu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Numer ewidencji podatkowej.
        /// </summary>
        internal static string EDelaracjeValidator_NumerIdentyfikacjiPodatkowej {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_NumerIdentyfikacjiPodatkowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do PESEL.
        /// </summary>
        internal static string EDelaracjeValidator_PESEL {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_PESEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do pole wyboru.
        /// </summary>
        internal static string EDelaracjeValidator_PoleWyboru {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_PoleWyboru", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Pracownik.
        /// </summary>
        internal static string EDelaracjeValidator_Pracownik {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Pracownik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Procent.
        /// </summary>
        internal static string EDelaracjeValidator_Procent {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Procent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Regon.
        /// </summary>
        internal static string EDelaracjeValidator_REGON {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_REGON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Rok.
        /// </summary>
        internal static string EDelaracjeValidator_Rok {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Rok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Znajduje zlokalizowany ciąg podobny do Ulica.
        /// </summary>
        internal static string EDelaracjeValidator_Ulica {
            get {
                return ResourceManager.GetString("EDelaracjeValidator_Ulica", resourceCulture);
            }
        }
    }
}
