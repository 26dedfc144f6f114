/*
 * Builds one yearly Pit11 declaration for the employee named in a DeclarationHeader by running a
 * fixed chain of injected services over a single DeclarationDetailsAdapter. Build fixes the
 * header's dates to the whole calendar year, fills the adapter with header and taxpayer data,
 * loads payout rows and turns them into flags, then runs payout validation and two eligibility
 * checks. It writes the header and section, saves the declaration, and only then loads and
 * validates the others payouts before writing the footer and flags. The adapter is the shared
 * state every collaborator reads or writes, so the call order matters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DeclarationDetailsModels;
using DeclarationSaving;
using DeclarationWriting;
using Optima.Core.Common;
using Optima.Core.DeclarationsService.CalculateInputData.Builders;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.CalculateInputData.Services;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Pit11.Eligibility;
using Pit11.OthersValidation;
using Pit11.PayoutLoading;
using Pit11.Validation;
using Pit11Calculation;
using Pit11Results;

namespace Pit11InputDataBuilders
{
    /// <summary>
    /// Holds only the readonly collaborators from the constructor, so each Build call works on its
    /// own new adapter.
    /// </summary>
    internal sealed class Pit11InputDataBuilder : DeclarationBuilderBase, IInputDataBuilder<DeclarationDetailsAdapter>
    {
        private readonly IHeaderService headerService;
        private readonly ITaxpayerDataHelper taxpayerDataHelper;
        private readonly IPayoutLoader payoutLoader;
        private readonly IPit11Calculator pit11Calculator;
        private readonly IPayoutValidator payoutValidator;
        private readonly IEligibilityChecker eligibilityChecker;
        private readonly IDeclarationWriter declarationWriter;
        private readonly IDeclarationSaver declarationSaver;
        private readonly IOthersPayoutValidator othersPayoutValidator;
        public Pit11InputDataBuilder(IHeaderService headerService, ITaxpayerDataHelper taxpayerDataHelper, IPayoutLoader payoutLoader, IPit11Calculator pit11Calculator, IPayoutValidator payoutValidator, IEligibilityChecker eligibilityChecker, IDeclarationWriter declarationWriter, IDeclarationSaver declarationSaver, IOthersPayoutValidator othersPayoutValidator)
        {
            this.headerService = headerService;
            this.taxpayerDataHelper = taxpayerDataHelper;
            this.payoutLoader = payoutLoader;
            this.pit11Calculator = pit11Calculator;
            this.payoutValidator = payoutValidator;
            this.eligibilityChecker = eligibilityChecker;
            this.declarationWriter = declarationWriter;
            this.declarationSaver = declarationSaver;
            this.othersPayoutValidator = othersPayoutValidator;
        }
        /// <summary>
        /// Changes the caller's header object: its DateFrom and DateTo are overwritten, not just
        /// read.
        /// </summary>
        public async Task<DeclarationDetailsAdapter> Build(
            DeclarationHeader declarationHeader
        )
        {
            YearMonth yearMonth = declarationHeader.YearMonth;
            int year = yearMonth.Year;
            // For YearMonth year 2024 this gives DateFrom 2024-01-01 and DateTo 2024-12-31, both
            // at midnight UTC. They are set before the header goes to any service below.
            DateTime dateTime = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            declarationHeader.DateFrom = dateTime;
            yearMonth = declarationHeader.YearMonth;
            int year2 = yearMonth.Year;
            dateTime = new DateTime(year2, 12, 31, 0, 0, 0, DateTimeKind.Utc);
            declarationHeader.DateTo = dateTime;
            DeclarationDetailsAdapter details = new DeclarationDetailsAdapter();
            details
                .SetHeader(await headerService.GetHeader(declarationHeader));
            // Taxpayer data must be set before the calculation, which reads BirthDate and Gender
            // back from the adapter.
            details
                .SetTaxpayer(await taxpayerDataHelper.GetTaxpayerData(declarationHeader.EmployeeId, declarationHeader.YearMonth));
            details
                .DateFrom = declarationHeader.DateFrom;
            details
                .DateTo = declarationHeader.DateTo;
            // Purpose is 2 for a correction and 1 otherwise.
            details
                .DeclarationPurpose = (declarationHeader.IsCorrection ? 2 : 1);
            IReadOnlyList<Pit11PayoutRow> payoutRows =
                await payoutLoader.LoadPayoutRows(declarationHeader);
            Pit11Flags pit11Flags =
                pit11Calculator.CalculatePit11(
                    payoutRows,
                    details.GetTaxpayer().BirthDate,
                    details.GetTaxpayer().Gender
                );
            bool payoutsResult = await payoutValidator.ValidatePayouts(payoutRows, details, pit11Flags);
            bool isEligible = eligibilityChecker.IsEligibleForPayout(details);
            bool canProcess = eligibilityChecker.CanProcessPayout(
                   details,
                   pit11Flags.HasAdditionalFlag()
               );
            // All three results are already computed, so the non-short-circuit OR only combines
            // them: flag is true if any check returned true.
            bool flag = payoutsResult | isEligible | canProcess;
            // The header and section are written before the save. The footer and flags are written
            // only after it.
            declarationWriter.WriteHeader(details);
            yearMonth = declarationHeader.YearMonth;
            declarationWriter.WriteSection(details, yearMonth.Year);
            int employeeId = declarationHeader.EmployeeId;
            yearMonth = declarationHeader.YearMonth;
            await declarationSaver.SaveDeclarationAsync(
                details,
                employeeId,
                yearMonth.Year
            );
            // The others rows are loaded and checked after the save, so their result reaches only
            // the written flags, not the saved call's arguments.
            IReadOnlyList<Pit11OthersPayoutRow> othersPayoutRows =
                await payoutLoader.LoadOthersPayoutRows(declarationHeader);
            OthersPayoutCheckResult othersCheckResult = await othersPayoutValidator.ValidateOthersPayouts(
                    othersPayoutRows,
                    details
                );
            // An earlier true flag stays true. Others errors can only set it, never clear it.
            flag = flag || othersCheckResult.HasErrors();
            declarationWriter.WriteFooter(details);
            // Receives the combined flag and, separately, whether any others data was found.
            declarationWriter.WriteFlags(
                details,
                flag,
                othersCheckResult.HasOthersData()
            );
            // Returns the same adapter instance that was passed to the writer and the saver.
            return details;
        }
    }
}
