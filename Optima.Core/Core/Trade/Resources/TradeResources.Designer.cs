namespace Optima.Core.Trade.Resources {
    /// <summary>
    ///   Klasa zasobu fortemwyp s³u¿¹ca do wyszukiwania zlokalizowanych ci¹gów itp.
    /// </summary>
    // Ta klasa zosta³a wygenerowana automatycznie za pomoc¹ narzêdzia StronglyTypedResourceBuilder
    // klasa za pomoc¹ narzêdzia takiego jak ResGen lub Visual Studio.
    // Aby doda³ lub usun¹æ element cz³onkowski, nale¿y edytowaæ plik .ResX, a nastêpnie ponownie uruchomiæ narzêdzie ResGen
    // z opcj¹ /str lub ponownie utworzyæ projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TradeResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TradeResources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wyst¹pienie ResourceManager u¿ywane przez tê klasê.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Core.Trade.Resources.TradeResources", typeof(TradeResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Zastêpuje bie¿¹c¹ w¹tkow¹ w³aœciwoœæ CurrentUICulture tego
        ///   zasobu, u¿ywaj¹c jej do wyszukiwania zlokalizowanych ci¹gów.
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
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Blad konfiguracji ean.
        /// </summary>
        internal static string Blad_konfiguracji_ean {
            get {
                return ResourceManager.GetString("Blad_konfiguracji_ean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ci¹g znaków podobny do Koniec zakresu.
        /// </summary>
        internal static string Koniec_zakresu {
            get {
                return ResourceManager.GetString("Koniec_zakresu", resourceCulture);
            }
        }
    }
}
