namespace Optima.Core.Declarations.Lock.Resources {
    /// <summary>
    ///   Strongly typed access to DeclarationLockInformationResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DeclarationLockInformationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DeclarationLockInformationResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Core.Declarations.Lock.Resources.DeclarationLockInformationResources", typeof(DeclarationLockInformationResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string PrepareZusDraToSend {
            get {
                return ResourceManager.GetString("PrepareZusDraToSend", resourceCulture);
            }
        }

        internal static string DraPrepareSuccess {
            get {
                return ResourceManager.GetString("DraPrepareSuccess", resourceCulture);
            }
        }

        internal static string DraPrepareForOwnerSuccess {
            get {
                return ResourceManager.GetString("DraPrepareForOwnerSuccess", resourceCulture);
            }
        }
    }
}
