namespace Optima.Core.Declarations.Lock.Resources {
    /// <summary>
    ///   Strongly typed access to DeclarationLockErrorResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DeclarationLockErrorResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DeclarationLockErrorResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Core.Declarations.Lock.Resources.DeclarationLockErrorResources", typeof(DeclarationLockErrorResources).Assembly);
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

        internal static string NoDraToPrepare {
            get {
                return ResourceManager.GetString("NoDraToPrepare", resourceCulture);
            }
        }

        internal static string DraFailToPrepare {
            get {
                return ResourceManager.GetString("DraFailToPrepare", resourceCulture);
            }
        }
    }
}
