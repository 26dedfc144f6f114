using System.Collections.Generic;
using Optima.Core.Common;
using Optima.Core.FixedAssets.Resources;
using Optima.Results.Messages;

namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// A depreciation document asked for a month outside every accounting period.
    /// </summary>
    public class DepreciationMonthOutsideAccountingPeriodsError : ErrorDto
    {
        public DepreciationMonthOutsideAccountingPeriodsError(YearMonth yearMonth, IDictionary<string, object> metadata)
            : base(string.Format(Resource.DepreciationMonthOutsideAccountingPeriodsError, yearMonth), metadata)
        {
        }
    }
}
