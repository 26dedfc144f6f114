using System;
using CDNSrtb;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.FixedAssets.Depreciation;
using Optima.Results.Abstraction;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;

namespace Optima.Core.FixedAssets.Resources
{
    /// <summary>
    /// The fixed-asset messages; the Add methods also put the message in the scope's logs.
    /// </summary>
    public class FixedAssetsResourceWrapper
    {
        private readonly IOptimaLogsService _optimaLogsService;

        public FixedAssetsResourceWrapper(IOptimaLogsService optimaLogsService)
        {
            _optimaLogsService = optimaLogsService;
        }

        /// <summary>
        /// The plain string messages are not logged; only the Add methods reach the logs service.
        /// </summary>
        public string DepreciationPlanNoPeriod(ISrodekTrwaly asset) => string.Format(Resource.DepreciationPlanNoPeriod, asset.FullDisplayIdent);

        /// <summary>
        /// The flag picks the document or the plan error text; both formats take the asset ident,
        /// then the exception's COM-friendly message.
        /// </summary>
        public ErrorDto DepreciationPlanGenerationError(ISrodekTrwaly asset, bool isDocumentGeneration, Exception e) =>
            new(string.Format(isDocumentGeneration ? Resource.DepreciationDocumentGenerationError : Resource.DepreciationPlanGenerationError, asset.FullDisplayIdent, e.GetComUserFriendlyMessage()));

        public string DepreciationPlanAssetNoSubjectMonth(ISrodekTrwaly asset) => string.Format(Resource.DepreciationPlanAssetNoSubjectMonth, asset.FullDisplayIdent);

        public string DepreciationPlanBeingBuildError(ISrodekTrwaly asset, bool isDocumentGeneration) => string.Format(Resource.DepreciationPlanBeingBuildError, asset.FullDisplayIdent);

        public string DepreciationPlanAssetNoSubject(ISrodekTrwaly asset, bool isDocumentGeneration) => string.Format(Resource.DepreciationPlanAssetNoSubject, asset.FullDisplayIdent);

        /// <summary>
        /// Built with an empty parameter dictionary; the message is logged before it is returned.
        /// </summary>
        public IOptimaResultMessage AddDepreciationMonthOutsideAccountingPeriodsError(YearMonth yearMonth) => Add(new DepreciationMonthOutsideAccountingPeriodsError(yearMonth, new System.Collections.Generic.Dictionary<string, object>()));

        public IOptimaResultMessage AddDepreciationZeroValuesError(ISrodekTrwaly asset) => Add(new DepreciationZeroValuesError(asset, new System.Collections.Generic.Dictionary<string, object>()));

        public IOptimaResultMessage AddDepreciationDocumentGenerationExceptionError(ISrodekTrwaly asset, Exception e) =>
            Add(new ErrorDto(string.Format(Resource.DepreciationDocumentGenerationError, asset.FullDisplayIdent, e.GetComUserFriendlyMessage())));

        public IOptimaResultMessage AddDepreciationDocumentCreatedInfo(ISrodekTrwaly asset, IDokumentST document) =>
            Add(new InformationDto(string.Format(Resource.DepreciationDocumentCreatedInfo, asset.FullDisplayIdent, document.Numer)));

        /// <summary>
        /// Logs first, then returns the same instance, so the caller's result and the log hold one
        /// object.
        /// </summary>
        private IOptimaResultMessage Add(OptimaResultMessageBase message)
        {
            _optimaLogsService.Add(message);
            return message;
        }
    }
}
