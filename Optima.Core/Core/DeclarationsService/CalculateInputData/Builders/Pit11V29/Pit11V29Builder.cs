/*
 * Builds the complete PIT-11 input data for one employee and one year. Build fixes the period to
 * the full calendar year and loads the header and taxpayer. It then loads and scans the payout
 * rows, processes them into totals and runs the adjustment and post-processing steps. The PIT-R
 * attachment and the "others" payouts are added next, and revenue-to-income and signatures are set
 * last. A single addSignature flag is OR-ed across the stages so that any of them can require a
 * signature.
 */
using System;
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.CalculateInputData.Services;
using Optima.Core.DeclarationsService.Constants;
using Optima.Core.DeclarationsService.Extensions;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxpayerModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

internal sealed class Pit11V29Builder : IPit11V29Builder, IInputDataBuilder<Pit11TaxReturnInputData>
{
    private readonly IHeaderService _headerService;
    private readonly ITaxpayerDataHelper _taxpayerDataHelper;
    private readonly IPit11PayoutsLoader _payoutLoader;
    private readonly IPit11ScanService _scanner;
    private readonly IPit11PayoutsProcessor _payoutProcessor;
    private readonly IPit11IncomeAdjuster _adjuster;
    private readonly IPit11PostProcessor _post;
    private readonly IPit11PitRAttachmentService _attachment;
    private readonly IPit11OthersPayoutProcessor _othersPayoutsProcessor;

    public Pit11V29Builder(
        IHeaderService headerService,
        ITaxpayerDataHelper taxpayerDataHelper,
        IPit11PayoutsLoader payoutLoader,
        IPit11ScanService scanner,
        IPit11PayoutsProcessor payoutProcessor,
        IPit11IncomeAdjuster adjuster,
        IPit11PostProcessor post,
        IPit11PitRAttachmentService attachment,
        IPit11OthersPayoutProcessor othersPayoutsProcessor)
    {
        _headerService = headerService;
        _taxpayerDataHelper = taxpayerDataHelper;
        _payoutLoader = payoutLoader;
        _scanner = scanner;
        _payoutProcessor = payoutProcessor;
        _adjuster = adjuster;
        _post = post;
        _attachment = attachment;
        _othersPayoutsProcessor = othersPayoutsProcessor;
    }

    public async Task<Pit11TaxReturnInputData> Build(
        DeclarationHeader declarationHeader)
    {
        // Overwrites the caller's header dates, so every later call that receives the header sees
        // the full year. Any month of a year yields 1 January to 31 December of that year, both at
        // midnight UTC.
        declarationHeader.DateFrom = new DateTime(declarationHeader.YearMonth.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        declarationHeader.DateTo = new DateTime(declarationHeader.YearMonth.Year, 12, 31, 0, 0, 0, DateTimeKind.Utc);

        var declarationDetails = new Pit11TaxReturnInputData
        {
            DeclarationDataHeader = await _headerService.GetHeader(declarationHeader),
            Taxpayer = await _taxpayerDataHelper.GetTaxpayerData(declarationHeader.EmployeeId, declarationHeader.YearMonth),
            DateFrom = declarationHeader.DateFrom,
            DateTo = declarationHeader.DateTo,
            PurposeOfFilling = declarationHeader.IsCorrection ? 2 : 1
        };

        var payoutRows = await _payoutLoader.LoadPayoutsAsync(declarationHeader);

        // The scan needs the taxpayer's birth date and gender, so it must follow the taxpayer load
        // above.
        var scan = _scanner.Scan(payoutRows,
            declarationDetails.Taxpayer.BirthDate,
            declarationDetails.Taxpayer.Gender);

        // Fills the income and contribution totals from the scanned rows and reports whether a
        // signature is needed.
        var addSignature = await _payoutProcessor.ProcessAsync(payoutRows, declarationDetails, scan);

        // Both adjusters are evaluated into locals before the OR below, so both always run and
        // neither is skipped by short-circuiting.
        var art21Pt148 = _adjuster.AdjustArt21Pt148(declarationDetails);
        var art21Pts152To154 = _adjuster.AdjustArt21Pts152To154(declarationDetails, scan.IsRetiree);

        addSignature = addSignature || art21Pt148 || art21Pts152To154;

        // Runs after the adjustments so that it sees the adjusted exempt totals.
        _post.CalculateIncome(declarationDetails);
        _post.SetLimitForMembershipFees(declarationDetails, declarationHeader.YearMonth.Year);
        await _attachment.AddPitRAttachmentAsync(declarationDetails, declarationHeader.EmployeeId, declarationHeader.YearMonth.Year);

        // The "others" payouts are loaded and processed after the attachment, and before
        // SetRevenueToIncome so their totals are included.
        var othersPayouts = await _payoutLoader.LoadOthersPayoutAsync(declarationHeader);
        var othersResult = await _othersPayoutsProcessor.ProcessAsync(othersPayouts, declarationDetails);

        addSignature = addSignature || othersResult.AddSignature;

        _post.SetRevenueToIncome(declarationDetails);
        // The authorized-person signature flag comes only from the "others" result, while the main
        // signature flag combines all stages.
        _post.SetSignatures(declarationDetails, addSignature, othersResult.AddAuthorizedPersonSignature);

        return declarationDetails;
    }
}
