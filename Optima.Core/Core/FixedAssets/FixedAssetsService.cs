using System.Collections.Generic;
using CDNSrtb;
using Optima.Core.Common;
using Optima.Core.FixedAssets.Depreciation;
using Optima.Core.FixedAssets.Depreciation.Generators;
using Optima.Results;

namespace Optima.Core.FixedAssets
{
    /// <summary>
    /// Depreciation plans and documents through the generators of the scope.
    /// </summary>
    public class FixedAssetsService : IFixedAssetsService
    {
        private readonly IDepreciationPlanGenerator _depreciationPlanGenerator;
        private readonly IDepreciationDocumentGenerator _depreciationDocumentGenerator;

        /// <summary>
        /// Both generators come only from the constructor and are never replaced.
        /// </summary>
        public FixedAssetsService(IDepreciationPlanGenerator depreciationPlanGenerator, IDepreciationDocumentGenerator depreciationDocumentGenerator)
        {
            _depreciationPlanGenerator = depreciationPlanGenerator;
            _depreciationDocumentGenerator = depreciationDocumentGenerator;
        }

        /// <summary>
        /// Each method only forwards to a generator; all checks and errors come back from it inside
        /// OptimaResult.
        /// </summary>
        public OptimaResult<DepreciationPlan> GenerateDepreciationPlan(int srtId, YearMonthRange yearMonthRange, DepreciationAdditionalParameters depreciationAdditionalParameters) =>
            _depreciationPlanGenerator.Generate(srtId, yearMonthRange, depreciationAdditionalParameters);

        public OptimaResult<IDokumentST> GenerateDepreciationDocument(int srtId, YearMonth yearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters) =>
            _depreciationDocumentGenerator.Generate(srtId, yearAndMonth, depreciationAdditionalParameters);

        /// <summary>
        /// The batch form returns a list of separate results rather than one combined result.
        /// </summary>
        public List<OptimaResult<IDokumentST>> GenerateDepreciationDocuments(IList<int> srtIds, YearMonth yearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters) =>
            _depreciationDocumentGenerator.Generate(srtIds, yearAndMonth, depreciationAdditionalParameters);
    }
}
