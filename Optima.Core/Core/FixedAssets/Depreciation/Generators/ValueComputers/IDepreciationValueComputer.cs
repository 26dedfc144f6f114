/*
 * Declares computing write-off data for one plan element's data in a given year and month.
 */
using Optima.Core.Common;

namespace Optima.Core.FixedAssets.Depreciation.Generators.ValueComputers
{
    public interface IDepreciationValueComputer
    {
        WriteOffData Compute(YearMonth yearAndMonth, DepreciationPlanElemData elemData);
    }
}
