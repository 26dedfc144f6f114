namespace Optima.Core.HrPayroll.Payrolls.Resources {
    /// <summary>
    ///   The payroll messages, read from PayrollResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PayrollResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal PayrollResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Core.HrPayroll.Payrolls.Resources.PayrollResources", typeof(PayrollResources).Assembly);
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

        internal static string CalculateSalaryAllFailed {
            get {
                return ResourceManager.GetString("CalculateSalaryAllFailed", resourceCulture);
            }
        }

        internal static string CalculateSalaryFailedError {
            get {
                return ResourceManager.GetString("CalculateSalaryFailedError", resourceCulture);
            }
        }

        internal static string CalculateSalarySuccessInfo {
            get {
                return ResourceManager.GetString("CalculateSalarySuccessInfo", resourceCulture);
            }
        }

        internal static string NoOwnersError {
            get {
                return ResourceManager.GetString("NoOwnersError", resourceCulture);
            }
        }

        internal static string NotDefinedSchemaError {
            get {
                return ResourceManager.GetString("NotDefinedSchemaError", resourceCulture);
            }
        }

        internal static string PayrollAddInfo {
            get {
                return ResourceManager.GetString("PayrollAddInfo", resourceCulture);
            }
        }

        internal static string PayrollBlockedInfo {
            get {
                return ResourceManager.GetString("PayrollBlockedInfo", resourceCulture);
            }
        }

        internal static string PayrollBookedError {
            get {
                return ResourceManager.GetString("PayrollBookedError", resourceCulture);
            }
        }

        internal static string PayrollBuforState {
            get {
                return ResourceManager.GetString("PayrollBuforState", resourceCulture);
            }
        }

        internal static string PayrollClosedError {
            get {
                return ResourceManager.GetString("PayrollClosedError", resourceCulture);
            }
        }

        internal static string PayrollClosedState {
            get {
                return ResourceManager.GetString("PayrollClosedState", resourceCulture);
            }
        }

        internal static string PayrollComExceptionError {
            get {
                return ResourceManager.GetString("PayrollComExceptionError", resourceCulture);
            }
        }

        internal static string PayrollExportedError {
            get {
                return ResourceManager.GetString("PayrollExportedError", resourceCulture);
            }
        }

        internal static string PayrollExportedState {
            get {
                return ResourceManager.GetString("PayrollExportedState", resourceCulture);
            }
        }

        internal static string PayrollNoneState {
            get {
                return ResourceManager.GetString("PayrollNoneState", resourceCulture);
            }
        }

        internal static string PayrollNotAddWarning {
            get {
                return ResourceManager.GetString("PayrollNotAddWarning", resourceCulture);
            }
        }

        internal static string PayrollWrongCategory {
            get {
                return ResourceManager.GetString("PayrollWrongCategory", resourceCulture);
            }
        }

        internal static string PayrollWrongStatusError {
            get {
                return ResourceManager.GetString("PayrollWrongStatusError", resourceCulture);
            }
        }
    }
}
