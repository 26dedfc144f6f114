namespace Optima.Core.Declarations.Calculate.Resources {
    /// <summary>
    ///   Strongly typed access to DeclarationCalculationResources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DeclarationCalculationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DeclarationCalculationResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Optima.Core.Declarations.Calculate.Resources.DeclarationCalculationResources", typeof(DeclarationCalculationResources).Assembly);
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

        internal static string AdvancePaymentCalculated {
            get {
                return ResourceManager.GetString("AdvancePaymentCalculated", resourceCulture);
            }
        }

        internal static string TaxReturnCalculated {
            get {
                return ResourceManager.GetString("TaxReturnCalculated", resourceCulture);
            }
        }

        internal static string AdvancePaymentUnexpectedException {
            get {
                return ResourceManager.GetString("AdvancePaymentUnexpectedException", resourceCulture);
            }
        }

        internal static string TaxReturnUnexpectedException {
            get {
                return ResourceManager.GetString("TaxReturnUnexpectedException", resourceCulture);
            }
        }

        internal static string AdvancePaymentUnexpectedExceptionForOwner {
            get {
                return ResourceManager.GetString("AdvancePaymentUnexpectedExceptionForOwner", resourceCulture);
            }
        }

        internal static string TaxReturnUnexpectedExceptionForOwner {
            get {
                return ResourceManager.GetString("TaxReturnUnexpectedExceptionForOwner", resourceCulture);
            }
        }

        internal static string IncomeStatementUnexpectedException {
            get {
                return ResourceManager.GetString("IncomeStatementUnexpectedException", resourceCulture);
            }
        }

        internal static string OwnerDoesntHaveIndividualBankAccountForTaxReturn {
            get {
                return ResourceManager.GetString("OwnerDoesntHaveIndividualBankAccountForTaxReturn", resourceCulture);
            }
        }

        internal static string OwnerDoesntHaveIndividualBankAccountForAdvancePayment {
            get {
                return ResourceManager.GetString("OwnerDoesntHaveIndividualBankAccountForAdvancePayment", resourceCulture);
            }
        }

        internal static string CompanyDoesntSubmitTaxReturn {
            get {
                return ResourceManager.GetString("CompanyDoesntSubmitTaxReturn", resourceCulture);
            }
        }

        internal static string CompanyDoesntSubmitAdvancePayment {
            get {
                return ResourceManager.GetString("CompanyDoesntSubmitAdvancePayment", resourceCulture);
            }
        }

        internal static string TaxReturnLocked {
            get {
                return ResourceManager.GetString("TaxReturnLocked", resourceCulture);
            }
        }

        internal static string AdvancePaymentLocked {
            get {
                return ResourceManager.GetString("AdvancePaymentLocked", resourceCulture);
            }
        }

        internal static string NoOwners {
            get {
                return ResourceManager.GetString("NoOwners", resourceCulture);
            }
        }

        internal static string OwnerDeclarationCalculatedAlready {
            get {
                return ResourceManager.GetString("OwnerDeclarationCalculatedAlready", resourceCulture);
            }
        }

        internal static string OperatorHasNoPermission {
            get {
                return ResourceManager.GetString("OperatorHasNoPermission", resourceCulture);
            }
        }
    }
}
