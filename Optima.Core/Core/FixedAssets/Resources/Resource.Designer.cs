namespace Optima.Core.FixedAssets.Resources {
    /// <summary>
    ///   Strongly typed access to Resource.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Core.FixedAssets.Resources.Resource", typeof(Resource).Assembly);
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

        internal static string Depreciation_Err_Doc_CofigAccPeriodsDiscontinuity {
            get {
                return ResourceManager.GetString("Depreciation_Err_Doc_CofigAccPeriodsDiscontinuity", resourceCulture);
            }
        }

        internal static string Depreciation_Err_Plan_CofigAccPeriodsDiscontinuity {
            get {
                return ResourceManager.GetString("Depreciation_Err_Plan_CofigAccPeriodsDiscontinuity", resourceCulture);
            }
        }

        internal static string Depreciation_Plan_Warn_DepreciatedAtCost {
            get {
                return ResourceManager.GetString("Depreciation_Plan_Warn_DepreciatedAtCost", resourceCulture);
            }
        }

        internal static string Depreciation_Plan_Warn_DepreciatedOnBalanceSheet {
            get {
                return ResourceManager.GetString("Depreciation_Plan_Warn_DepreciatedOnBalanceSheet", resourceCulture);
            }
        }

        internal static string Depreciation_Warn_Plan_DisposedOrSold {
            get {
                return ResourceManager.GetString("Depreciation_Warn_Plan_DisposedOrSold", resourceCulture);
            }
        }

        internal static string Depreciation_Warn_Plan_NoOOb {
            get {
                return ResourceManager.GetString("Depreciation_Warn_Plan_NoOOb", resourceCulture);
            }
        }

        internal static string DepreciationPlanNoPeriod {
            get {
                return ResourceManager.GetString("DepreciationPlanNoPeriod", resourceCulture);
            }
        }

        internal static string DepreciationPlanGenerationError {
            get {
                return ResourceManager.GetString("DepreciationPlanGenerationError", resourceCulture);
            }
        }

        internal static string DepreciationDocumentGenerationError {
            get {
                return ResourceManager.GetString("DepreciationDocumentGenerationError", resourceCulture);
            }
        }

        internal static string DepreciationPlanAssetNoSubjectMonth {
            get {
                return ResourceManager.GetString("DepreciationPlanAssetNoSubjectMonth", resourceCulture);
            }
        }

        internal static string DepreciationPlanBeingBuildError {
            get {
                return ResourceManager.GetString("DepreciationPlanBeingBuildError", resourceCulture);
            }
        }

        internal static string DepreciationPlanAssetNoSubject {
            get {
                return ResourceManager.GetString("DepreciationPlanAssetNoSubject", resourceCulture);
            }
        }

        internal static string DepreciationMonthOutsideAccountingPeriodsError {
            get {
                return ResourceManager.GetString("DepreciationMonthOutsideAccountingPeriodsError", resourceCulture);
            }
        }

        internal static string DepreciationZeroValuesError {
            get {
                return ResourceManager.GetString("DepreciationZeroValuesError", resourceCulture);
            }
        }

        internal static string DepreciationDocumentCreatedInfo {
            get {
                return ResourceManager.GetString("DepreciationDocumentCreatedInfo", resourceCulture);
            }
        }
    }
}
