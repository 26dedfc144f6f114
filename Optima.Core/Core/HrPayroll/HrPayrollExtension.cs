/*
 * Registers the HR payroll services with dependency injection: holiday insertion, the calendar and
 * ZUS contribution resource helpers, and then the payroll services added by AddPayroll. Every
 * registration here and in AddPayroll is scoped, so each scope gets its own instance.
 */
namespace Optima.Core.HrPayroll;

using Microsoft.Extensions.DependencyInjection;
using Optima.Core.HrPayroll.Calendars;
using Optima.Core.HrPayroll.Calendars.Holidays.Insert;
using Optima.Core.HrPayroll.Owners.ZusContributionManager;
using Optima.Core.HrPayroll.Payrolls;

/// <summary>
/// HR Payroll services.
/// </summary>
public static class HrPayrollExtension
{
    /// <summary>
    /// Adds HR Payroll services.
    /// </summary>
    /// <param name="serviceCollection">Service collection.</param>
    /// <returns>Service collection.</returns>
    public static IServiceCollection AddHrPayrollServices(this IServiceCollection serviceCollection)
    {
        // Each AddScoped call and AddPayroll return the same collection, so the chain can be
        // handed back to the caller for further registrations.
        return
            serviceCollection
                .AddScoped<InsertHolidaysManager>()
                .AddScoped<CalendarResourcesWrapper>()
                .AddScoped<ZusContributionManager>()
                .AddScoped<ZusContributionWrapperResources>()
                .AddPayroll();
    }
}
