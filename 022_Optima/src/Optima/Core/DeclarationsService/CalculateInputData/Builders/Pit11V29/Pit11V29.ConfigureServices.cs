using DeclarationSaving;
using DeclarationWriting;
using Microsoft.Extensions.DependencyInjection;
using Pit11.AdvanceExemptions;
using Pit11.Eligibility;
using Pit11.Exemptions;
using Pit11.Kup50Base;
using Pit11.Kup50Income;
using Pit11.OthersValidation;
using Pit11.PayoutAdjustments;
using Pit11.PayoutLoading;
using Pit11.PayoutTypes;
using Pit11.RowChecks;
using Pit11.Validation;
using Pit11Analysis;
using Pit11Calculation;
using Pit11EmploymentCalculation;
using Pit11Handling;
using Pit11InputData;
using Pit11InputDataBuilders;
using Pit11PayoutRepository;
using Pit11Payouts;
using Pit11Payouts2;
using Pit11ReturnMapping;
using Pit11RevenueMapping;
using PayrollIncomeCalculation;
using PitRAttachments;
using RevenueCostAllocation;
using TaxAdvanceExemption;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    public static class Pit11V29ServiceExtensions
    {
        /// <summary>
        /// Registers the services for this form version; every registration is scoped, so one
        /// instance of each is shared within a scope.
        /// </summary>
        public static IServiceCollection AddPit11V29Services(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddScoped<IPitRAttachment, PitRAttachmentBuilder>();
            // Registered as DeclarationBuilderBase rather than IInputDataBuilder, so only
            // resolving the base type yields this builder.
            serviceCollection.AddScoped<DeclarationBuilderBase, Pit11InputDataBuilder>();
            serviceCollection.AddScoped<IPayoutLoader, Pit11PayoutRepositoryImpl>();
            serviceCollection.AddScoped<IPayoutRowChecks, Pit11ReturnMapper>();
            serviceCollection.AddScoped<IPit11Calculator, Pit11PayoutAnalyzer>();
            serviceCollection.AddScoped<IPayoutValidator, Pit11PayoutProcessor>();
            // The service types are paired with implementations whose names differ from the
            // interface roles, so check the implementation type here before changing either side.
            serviceCollection.AddScoped<IEligibilityChecker, IPit11PayoutRowProvider>();
            serviceCollection.AddScoped<IDeclarationWriter, IncomeCalculator>();
            serviceCollection.AddScoped<IDeclarationSaver, PitRAttachmentLoader>();
            serviceCollection.AddScoped<IOthersPayoutValidator, Pit11RevenueMapper>();
            serviceCollection.AddScoped<IPit11Checker, Pit11Checker>();
            serviceCollection.AddScoped<IExemptionService, Pit11PayoutCalculator>();
            serviceCollection.AddScoped<IPit11PayoutHandler, DeclarationRuleCheckerImpl>();
            serviceCollection.AddScoped<IPayoutAdjuster, Pit11EmploymentIncomeCalculator>();
            serviceCollection.AddScoped<IKup50IncomeApplier, Kup50Calculator>();
            serviceCollection.AddScoped<IPayoutTypeApplier, TaxpayerDataHelper2>();
            serviceCollection.AddScoped<IKup50BaseSetter, HeaderService2>();
            serviceCollection.AddScoped<IAdvanceExemptionWriter, AdvanceExemptionCalculator>();

            // Returns the same collection so calls can be chained.
            return serviceCollection;
        }
    }
}
