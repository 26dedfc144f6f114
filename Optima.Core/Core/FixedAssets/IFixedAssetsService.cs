/*
 * Declares the fixed asset operations: a depreciation plan over a year-month range, and
 * depreciation documents for one asset or for many in a given month. Its signatures match the plan
 * generator's range overload and both document generator overloads, with assets addressed by
 * srtId.
 */
using Optima.Core.Common;
using Optima.Core.FixedAssets.Depreciation;
using Optima.Results;
using System.Collections.Generic;
using CDNSrtb;

namespace Optima.Core.FixedAssets
{
    public interface IFixedAssetsService
    {
        OptimaResult<DepreciationPlan> GenerateDepreciationPlan(
            int srtId,
            YearMonthRange yearMonthRange,
            DepreciationAdditionalParameters depreciationAdditionalParameters);

        OptimaResult<IDokumentST> GenerateDepreciationDocument(
            int srtId,
            YearMonth yearAndMonth,
            DepreciationAdditionalParameters depreciationAdditionalParameters);

        List<OptimaResult<IDokumentST>> GenerateDepreciationDocuments(
            IList<int> srtIds,
            YearMonth yearAndMonth,
            DepreciationAdditionalParameters depreciationAdditionalParameters);
    }
}
