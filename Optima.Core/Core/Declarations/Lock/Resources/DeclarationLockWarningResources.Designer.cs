namespace Optima.Core.Declarations.Lock.Resources {
    /// <summary>
    ///   Strongly typed access to DeclarationLockWarningResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DeclarationLockWarningResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DeclarationLockWarningResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Core.Declarations.Lock.Resources.DeclarationLockWarningResources", typeof(DeclarationLockWarningResources).Assembly);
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

        internal static string DraAlreadyLocked {
            get {
                return ResourceManager.GetString("DraAlreadyLocked", resourceCulture);
            }
        }

        internal static string DraAlreadyPreparedToSend {
            get {
                return ResourceManager.GetString("DraAlreadyPreparedToSend", resourceCulture);
            }
        }
    }
}
