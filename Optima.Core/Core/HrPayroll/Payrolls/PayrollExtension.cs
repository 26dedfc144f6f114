namespace Optima.Core.HrPayroll.Payrolls;

using Microsoft.Extensions.DependencyInjection;
using Optima.Core.HrPayroll.Payrolls.Common;
using Optima.Core.HrPayroll.Payrolls.Features;
using Optima.Core.HrPayroll.Payrolls.Resources;

/// <summary>
/// Payroll extensions.
/// </summary>
public static class PayrollExtension
{
    /// <summary>
    /// Adds payroll functionality to the service collection.
    /// </summary>
    /// <param name="services">The <see cref="IServiceCollection"/> to add the service to.</param>
    public static IServiceCollection AddPayroll(this IServiceCollection services)
    {
        // All payroll services are scoped, so the open, calculation and close services resolved
        // within one scope share the same validator and data retriever instances.
        return services
            .AddScoped<IPayrollService, PayrollService>()
            .AddScoped<IPayrollOpenService, PayrollOpenService>()
            .AddScoped<IPayrollCalculationService, PayrollCalculationService>()
            .AddScoped<IPayrollCloseService, PayrollCloseService>()
            .AddScoped<IPayrollValidator, PayrollValidator>()
            .AddScoped<IPayrollDataRetriever, PayrollDataRetriever>()
            .AddScoped<PayrollWrapperResources>();
    }
}
