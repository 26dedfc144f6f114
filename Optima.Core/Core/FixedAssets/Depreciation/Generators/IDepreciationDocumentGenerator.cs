/*
 * Declares depreciation document generation for a given year and month, for one fixed asset id or
 * for a list of ids. The list overload returns a list of OptimaResult values rather than one
 * combined result.
 */
using Optima.Core.Common;
using Optima.Results;
using System.Collections.Generic;
using CDNSrtb;

namespace Optima.Core.FixedAssets.Depreciation.Generators
{
    public interface IDepreciationDocumentGenerator
    {
        OptimaResult<IDokumentST> Generate(int fixedAssetId, YearMonth docYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters);
        List<OptimaResult<IDokumentST>> Generate(IList<int> fixedAssetsIDs, YearMonth docYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters);
    }
}
