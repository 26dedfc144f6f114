namespace Optima.Core.Declarations.Delete {
    /// <summary>
    ///   Klasa zasobu ściśle typowanego do wyszukiwania ciągów itp. z lokalizacjami.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą klasy StronglyTypedResourceBuilder
    // narzędzia, takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć element członkowski, edytuj plik zasobów ResX, a następnie ponownie uruchom element ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DeleteDeclarationResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DeleteDeclarationResource() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Core.Declarations.Delete.DeleteDeclarationResource", typeof(DeleteDeclarationResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania bieżącą wartość CurrentUICulture wątku bieżącego dla wszystkich
        ///   przypadków wyszukiwania zasobów przy użyciu tej klasy zasobów ściśle typowanych.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie udało się usunąć deklaracji &quot;{KeyWords.UserMessage}&quot;. Przyczyna: &quot;{KeyWords.ErrorMessage}&quot;..
        /// </summary>
        internal static string DeclarationDeleteError {
            get {
                return ResourceManager.GetString("DeclarationDeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Deklaracja &quot;{KeyWords.UserMessage}&quot; pomyślnie usunięta..
        /// </summary>
        internal static string DeclarationDeleteInformation {
            get {
                return ResourceManager.GetString("DeclarationDeleteInformation", resourceCulture);
            }
        }
    }
}
