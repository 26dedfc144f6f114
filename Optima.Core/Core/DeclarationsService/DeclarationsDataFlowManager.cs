/*
 * Turns a declaration header into a calculated, saved declaration. Each public entry point picks a
 * details model from the header's type and version. It then builds input data, serializes it to
 * JSON for the declarations API and wraps header, input and result in a FullDeclaration. Non-empty
 * results are handed to the save service. Calculate and CalculateWithForm build input from the
 * header and save a new record. Edit reloads a stored record with its elements and saves over that
 * same record.
 */
using System.Linq;
using System.Threading.Tasks;
using CDNDeklaracje;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.DeclarationsService.CalculateInputData.Builders;
using Optima.Core.DeclarationsService.DeclarationsDbServices;
using Optima.Core.DeclarationsService.Models;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using Optima.Results;

namespace Optima.Core.DeclarationsService;

/// <summary>
/// Holds only the four injected services; no per-call state is kept between operations.
/// </summary>
public class DeclarationsDataFlowManager : IDeclarationsDataFlowManager
{
    private readonly IDeclarationsApiService _declarationsApiService;
    private readonly IInputDataBuildingService _inputDataBuildingService;
    private readonly ISaveDeclarationService _saveDeclarationService;
    private readonly IDeclarationsDbContext _declarationsDbContext;

    public DeclarationsDataFlowManager(
        IDeclarationsApiService declarationsApiService,
        ISaveDeclarationService saveDeclarationService,
        IDeclarationsDbContext declarationsDbContext,
        IInputDataBuildingService inputDataBuildingService)
    {
        _declarationsApiService = declarationsApiService;
        _saveDeclarationService = saveDeclarationService;
        _declarationsDbContext = declarationsDbContext;
        _inputDataBuildingService = inputDataBuildingService;
    }

    public async Task<Result> Calculate(DeclarationHeader declarationHeader)
    {
        // The operation name passed here must match the string that HandleCalculate tests in its
        // when clauses, or the call falls through to the failure branch.
        return await HandleCalculate(declarationHeader, "Calculate");
    }

    public async Task<Result> CalculateWithForm(DeclarationHeader declarationHeader)
    {
        return await HandleCalculate(declarationHeader, "CalculateWithForm");
    }

    /// <summary>
    /// Works from the stored row rather than a caller-supplied header, so type, version, period and
    /// employee all come from the database.
    /// </summary>
    public async Task<Result> Edit(int declarationId)
    {
        // The related DeklElems collection is loaded together with the header, because
        // EditDeclaration reads element number 2 from it.
        var deklNag = await _declarationsDbContext.GetEntityWithIncludesAsync<DeklNag>(
            declarationId, 
            "DkN_DkNID",
            "DeklElems");

        if (deklNag == null)
        {
            return Result.Fail("Declaration not found.");
        }

        // The stored type code is cast straight to TypDeklarEnum; an unknown code still produces a
        // header and is rejected later by HandleEdit.
        var declarationHeader = new DeclarationHeader()
        {
            Type = (TypDeklarEnum)deklNag.DkN_TypDeklar,
            Version = deklNag.DkN_Wersja,
            YearMonth = new YearMonth(deklNag.DkN_RokMiesiac),
            EmployeeId = deklNag.DkN_PraID
        };

        return await HandleEdit(deklNag, declarationHeader);
    }

    private async Task<Result> HandleCalculate(DeclarationHeader declarationHeader, string operationType)
    {
        // A property pattern on the header selects the details model. Only type CitPd7aInd with
        // version 29 is handled, and it maps to Pit11TaxReturnInputData. A header with version 28
        // and operation "Calculate" matches no case and returns the failure text naming
        // 'CitPd7aInd', '28' and 'Calculate'.
        switch (declarationHeader)
        {
            case
            {
                Type: TypDeklarEnum.CitPd7aInd,
                Version: 29
            } when operationType == "Calculate":
                return await Calculate<Pit11TaxReturnInputData>(declarationHeader);
            case
            {
                Type: TypDeklarEnum.CitPd7aInd,
                Version: 29
            } when operationType == "CalculateWithForm":
                return await CalculateWithForm<Pit11TaxReturnInputData>(declarationHeader);
            default:
                return Result.Fail($"Unsupported declaration type '{declarationHeader.Type}' with version '{declarationHeader.Version}' for operation '{operationType}'.");
        }
    }

    private async Task<Result> HandleEdit(DeklNag deklNag, DeclarationHeader declarationHeader)
    {
        // Applies the same type and version mapping as HandleCalculate, with no operation check,
        // since editing has a single path.
        switch (declarationHeader)
        {
            case
            {
                Type: TypDeklarEnum.CitPd7aInd,
                Version: 29
            }:
                return await EditDeclaration<Pit11TaxReturnInputData>(deklNag, declarationHeader);
            default:
                return Result.Fail($"Unsupported declaration type '{declarationHeader.Type}' with version '{declarationHeader.Version}' for edit operation.");
        }
    }

    /// <summary>
    /// Calculates with immediate submission; the result string is saved as a new declaration.
    /// </summary>
    private async Task<Result> Calculate<T>(DeclarationHeader declarationHeader)
        where T : class, IDeclarationDetails, new()
    {
        var inputData = await _inputDataBuildingService
            .BuildInputData<T>(declarationHeader);

        var calculatedData =
            await SendToCalculateAndGetResult(declarationHeader.Type, declarationHeader.Version, inputData);

        return await HandleCalculationResult(
            new FullDeclaration<T>(declarationHeader, inputData, calculatedData)
        );
    }

    /// <summary>
    /// Uses the same steps as Calculate&lt;T&gt;, but sends the data without forcing InstantSubmit
    /// to true.
    /// </summary>
    private async Task<Result> CalculateWithForm<T>(DeclarationHeader declarationHeader)
        where T : class, IDeclarationDetails, new()
    {
        var inputData = await _inputDataBuildingService
            .BuildInputData<T>(declarationHeader);

        string calculatedData =
            await SendToCalculateWithoutSubmitAndGetResult(declarationHeader.Type, declarationHeader.Version, inputData);

        return await HandleCalculationResult(
            new FullDeclaration<T>(declarationHeader, inputData, calculatedData)
        );
    }

    private async Task<Result> EditDeclaration<T>(DeklNag deklNag, DeclarationHeader declarationHeader)
        where T : class, IDeclarationDetails, new()
    {
        // Input data is rebuilt from the stored record rather than from fresh source data.
        var inputData = await _inputDataBuildingService
            .BuildInputDataFromDatabase<T>(deklNag, declarationHeader);

        // Element number 2 holds stored text that is compared with the freshly computed
        // InputDataHash. If the texts differ, or the element is missing while the hash is not
        // null, DocumentChanged becomes true. An equal value leaves it false.
        var documentContent = deklNag.DeklElems.FirstOrDefault(x => x.DkE_Numer == 2)?.DkE_WartoscTekst;
        inputData.DocumentChanged = documentContent != inputData.InputDataHash;
        
        var calculatedData = 
            await SendToCalculateWithoutSubmitAndGetResult(declarationHeader.Type, declarationHeader.Version, inputData);
                
        return await HandleCalculationResult(
            new FullDeclaration<T>(declarationHeader, inputData, calculatedData), deklNag
        );
    }

    private async Task<Result> HandleCalculationResult<T>(FullDeclaration<T> fullDeclaration)
        where T : class, IDeclarationDetails
    {
        // A calculation result equal to string.Empty is reported as a failure and nothing is
        // saved.
        if (fullDeclaration.CalculatedData != string.Empty)
        {
            return await _saveDeclarationService.Save(fullDeclaration);
        }

        return Result.Fail("Declaration calculation failed.");
    }

    /// <summary>
    /// This overload is used for edits, so saving updates the passed DeklNag instead of creating a
    /// new record.
    /// </summary>
    private async Task<Result> HandleCalculationResult<T>(FullDeclaration<T> fullDeclaration, DeklNag deklNag)
        where T : class, IDeclarationDetails
        {
            if (fullDeclaration.CalculatedData != string.Empty)
            {
                return await _saveDeclarationService.SaveExisting(fullDeclaration, deklNag);
            }
    
            return Result.Fail("Declaration calculation failed.");
        }
    
    private async Task<string> SendToCalculateAndGetResult<T>
        (TypDeklarEnum type, int version, IInputData<T> inputData)
        where T : class, IDeclarationDetails
    {
        // The flag must be set before ToJson runs, because only the serialized copy reaches the
        // API.
        inputData.InstantSubmit = true;

        return await _declarationsApiService.Calculate((int)type, version, inputData.ToJson());
    }

    private async Task<string> SendToCalculateWithoutSubmitAndGetResult<T>
        (TypDeklarEnum type, int version, IInputData<T> inputData)
        where T : class, IDeclarationDetails
    {
        // InstantSubmit is left untouched here, so whatever value the input builder gave it is
        // sent.
        return await _declarationsApiService.Calculate((int)type, version, inputData.ToJson());
    }
}
