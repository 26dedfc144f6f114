/*
 * Calculates tax declarations through an Optima session and turns the outcome into OptimaResult
 * values. Each public method opens its own session, adds a new IDeklaracja2, and fills it. It is
 * filled either from type, version, year and month (plus the owner's Pracownik for owner methods)
 * or by a caller-supplied action. It then runs Policz, optionally sets Zablokowana to 1, and saves
 * the session. Any exception is logged and becomes a Fail result whose resource message names the
 * declaration group or the given name. After saving, the owner methods may return Ok with a
 * warning when the declaration needs an individual bank account the owner lacks.
 */
using CDNDeklaracje;
using CDNPrac;
using Optima.Core.Abstractions;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Pit.Dto;
using Optima.Results;
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Optima.Core.Declarations.Calculate.Services.Common;

/// <summary>
/// <inheritdoc cref="IDeclarationCalculationHelper"/>
/// </summary>
public class DeclarationCalculationHelper : IDeclarationCalculationHelper
{
    /// <summary>
    /// Source of sessions; every calculation creates and disposes its own session, so no
    /// declaration state is shared between calls.
    /// </summary>
    private readonly IOptimaApplication _optimaApplication;
    private readonly ILogger<DeclarationCalculationHelper> _logger;
    private readonly IDeclarationCalculationResourceService _resources;
    /// <summary>
    /// Decides whether a calculated declaration needs an individual bank account and whether an
    /// owner has one; used only by the owner methods.
    /// </summary>
    private readonly IDeclarationCalculationDataHelper _declarationCalculationDataHelper;

    public DeclarationCalculationHelper(IOptimaApplication optimaApplication,
        ILogger<DeclarationCalculationHelper> logger,
        IDeclarationCalculationResourceService resources,
        IDeclarationCalculationDataHelper declarationCalculationDataHelper)
    {
        _optimaApplication = optimaApplication;
        _logger = logger;
        _resources = resources;
        _declarationCalculationDataHelper = declarationCalculationDataHelper;
    }

    /// <inheritdoc/>
    public OptimaResult CalculateAdvancePaymentForCompany(int year, int month, TypDeklarEnum type, int version,
        bool lockAfterCalculation)
    {
        try
        {
            // Advance payments and tax returns share the same private path; only the success and
            // error messages chosen below differ.
            CalculateCompanyDeclaration(year, month, type, version, lockAfterCalculation);
        }
        catch (Exception e)
        {
            _logger.LogOptimaException(e);
            return OptimaResult.Fail(
                _resources.Error.AdvancePaymentUnexpectedException(e, type.GetDeclarationGroupName()));
        }
        
        // Reached only when nothing was thrown, so the info message implies the session was saved.
        return OptimaResult.Ok(_resources.Info.AdvancePaymentCalculated(type.GetDeclarationGroupName()));
    }

    /// <inheritdoc/>
    public OptimaResult CalculateTaxReturnForCompany(int year, int month, TypDeklarEnum type, int version,
        bool lockAfterCalculation)
    {
        try
        {
            CalculateCompanyDeclaration(year, month, type, version, lockAfterCalculation);
        }
        catch (Exception e)
        {
            _logger.LogOptimaException(e);
            return OptimaResult.Fail(
                _resources.Error.TaxReturnUnexpectedException(e, type.GetDeclarationGroupName()));
        }
        
        return OptimaResult.Ok(_resources.Info.TaxReturnCalculated(type.GetDeclarationGroupName()));
    }

    /// <inheritdoc/>
    public OptimaResult CalculateAdvancePaymentWithCustomPreparationForCompany(
        Action<IDeklaracja2> prepareDeclaration,
        string declarationName, 
        bool lockAfterCalculation)
    {
        try
        {
            // The caller's action replaces PrepareDeclaration, so setting type, version and period
            // and running executeJS("OnLoadDoc") are up to it; declarationName is used only in the
            // messages.
            CalculateCompanyDeclarationWithCustomPreparation(prepareDeclaration, lockAfterCalculation);
        }
        catch (Exception e)
        {
            _logger.LogOptimaException(e);
            return OptimaResult.Fail(_resources.Error.AdvancePaymentUnexpectedException(e, declarationName));
        }
        
        return OptimaResult.Ok(_resources.Info.AdvancePaymentCalculated(declarationName));
    }

    /// <inheritdoc/>
    public OptimaResult CalculateTaxReturnWithCustomPreparationForCompany(
        Action<IDeklaracja2> prepareDeclaration, 
        string declarationName,
        bool lockAfterCalculation)
    {
        try
        {
            CalculateCompanyDeclarationWithCustomPreparation(prepareDeclaration, lockAfterCalculation);
        }
        catch (Exception e)
        {
            _logger.LogOptimaException(e);
            return OptimaResult.Fail(_resources.Error.TaxReturnUnexpectedException(e, declarationName));
        }
        
        return OptimaResult.Ok(_resources.Info.TaxReturnCalculated(declarationName));
    }
    
    /// <inheritdoc/>
    public async Task<OptimaResult> CalculateTaxReturnForOwner(IOwner owner, int year, int month,
        bool lockAfterCalculation, int? version = null)
    {
        try
        {
            // The using declaration disposes the session when the try block ends, on the early
            // warning return too, and before the catch runs if anything throws.
            using var session = _optimaApplication.CreateSession();
            var declaration = session.CreateCollection<IDeklaracja2>().AddNew();

            _logger.LogDebug("Preparing tax return for owner {OwnerId} for calculation", owner.Id);
            // A null version falls back to the owner's stored one: with version null and
            // owner.TaxReturnVersion 3, version 3 is used; an explicit 2 overrides it.
            PrepareDeclaration(
                session: session,
                declaration,
                owner.TaxReturnType,
                version: version ?? owner.TaxReturnVersion,
                year,
                month,
                owner.Id);

            _logger.LogDebug("Calculating tax return for owner {OwnerId}", owner.Id);
            declaration.Policz();

            if (lockAfterCalculation)
            {
                _logger.LogDebug("Locking calculated tax return for owner {OwnerId}", owner.Id);
                // Set after Policz and before Save, so the lock flag is saved together with the
                // calculated values.
                declaration.Zablokowana = 1;
            }
            
            _logger.LogDebug("Saving session after tax return calculation for owner {OwnerId}", owner.Id);
            session.Save();
            
            // Runs after Save, so a missing account yields a warning but the saved declaration
            // stays; the owner lookup is awaited only when the first check returns true.
            if (_declarationCalculationDataHelper.DeclarationRequiresIndividualBankAccount(declaration, year) 
                && !await _declarationCalculationDataHelper.OwnerHasIndividualBankAccount(owner.Id))
            {
                return OptimaResult.Ok(
                    _resources.Warn.OwnerDoesntHaveIndividualBankAccountForTaxReturn(owner.Name));
            }
        }
        catch (Exception e)
        {
            _logger.LogOptimaException(e);
            return OptimaResult.Fail(_resources.Error.TaxReturnUnexpectedExceptionForOwner(
                e, 
                DeclarationNamesExtension.GetDeclarationGroupName(owner.TaxReturnType),
                owner.Name));
        }

        // Success without a message, unlike the company methods, which always return an info text.
        return OptimaResult.Ok();
    }

    /// <inheritdoc/>
    public async Task<OptimaResult> CalculateIncomeStatementForOwner(IOwner owner, int year, int month,
        TypDeklarEnum type)
    {
        try
        {
            using var session = _optimaApplication.CreateSession();
            var declaration = session.CreateCollection<IDeklaracja2>().AddNew();
        
            _logger.LogDebug("Preparing declaration for owner {OwnerId} for calculation", owner.Id);
            // Income statements always use version 1 and have no lock option.
            PrepareDeclaration(session, declaration, type: type, version: 1, year, month, owner.Id);
        
            _logger.LogDebug("Calculating declaration for owner {OwnerId}", owner.Id);
            declaration.Policz();
        
            _logger.LogDebug("Saving session after declaration calculation for owner {OwnerId}", owner.Id);
            session.Save();
            
            if (_declarationCalculationDataHelper.DeclarationRequiresIndividualBankAccount(declaration, year) 
                && !await _declarationCalculationDataHelper.OwnerHasIndividualBankAccount(owner.Id))
            {
                // The advance payment wording is used here, not the tax return one.
                return OptimaResult.Ok(
                    _resources.Warn.OwnerDoesntHaveIndividualBankAccountForAdvancePayment(owner.Name));
            }
        }
        catch (Exception e)
        {
            _logger.LogOptimaException(e);
            // The base failure uses the advance payment message for the declaration group.
            var result = OptimaResult.Fail(
                _resources.Error.AdvancePaymentUnexpectedExceptionForOwner(
                    e,
                    type.GetDeclarationGroupName(),
                    owner.Name));
            var incomeStatementError = _resources.Error.IncomeStatementUnexpectedException(e, owner.Name);
            // The income statement message is appended with With only when the resource returns
            // one; on null, just the advance payment failure is returned.
            return incomeStatementError == null ? result : result.With(incomeStatementError);
        }

        return OptimaResult.Ok();
    }

    /// <summary>
    /// Has no try block, so exceptions from preparation, Policz or Save reach the public wrappers,
    /// which turn them into Fail results.
    /// </summary>
    private void CalculateCompanyDeclaration(int year, int month, TypDeklarEnum type, int version,
        bool lockAfterCalculation)
    {
        using var session = _optimaApplication.CreateSession();
        var declaration = session.CreateCollection<IDeklaracja2>().AddNew();
            
        _logger.LogTrace("Preparing declaration for company");
        // Company overload: no session or owner is passed, so no Pracownik is set.
        PrepareDeclaration(declaration, type, version, year, month);
            
        _logger.LogTrace("Calculating declaration for company");
        declaration.Policz();
            
        if (lockAfterCalculation)
        {
            _logger.LogTrace("Locking calculated declaration for company");
            declaration.Zablokowana = 1; //zablokowana deklaracja wyliczy się szybciej przy wizualizacji
        }
            
        _logger.LogTrace("Saving session after calculation for company");
        session.Save();
    }

    private void CalculateCompanyDeclarationWithCustomPreparation(
        Action<IDeklaracja2> prepareDeclaration,
        bool lockAfterCalculation)
    {
        using var session = _optimaApplication.CreateSession();
        var declaration = session.CreateCollection<IDeklaracja2>().AddNew();
        
        _logger.LogTrace("Preparing declaration for company for calculation in a custom way");
        // Runs before Policz, so whatever the action sets is in place for the calculation.
        prepareDeclaration(declaration);
        
        _logger.LogTrace("Calculating tax return for company");
        declaration.Policz();

        if (lockAfterCalculation)
        {
            _logger.LogTrace("Locking calculated tax return for company");
            declaration.Zablokowana = 1; //zablokowana deklaracja wyliczy się szybciej przy wizualizacji
        }
        
        _logger.LogTrace("Saving session after tax return calculation for company");
        session.Save();
    }
    
    /// <summary>
    /// Owner overload: fills the declaration's fields and links the owner's Pracownik, loaded
    /// through the same session by ownerId.
    /// </summary>
    private static void PrepareDeclaration(IOptimaSession session, IDeklaracja2 declaration, TypDeklarEnum type, 
        int version, int year, int month, int ownerId)
    {
        declaration.TypDeklar = type;
        declaration.Wersja = version;
        declaration.Rok = year;
        declaration.Miesiac = month;
        declaration.Pracownik = session.CreateObject<Pracownik>(ownerId);
        // Called after all fields are assigned, so the OnLoadDoc script sees the final type,
        // version, period and Pracownik.
        declaration.executeJS("OnLoadDoc");
    }
    
    /// <summary>
    /// Same steps as the owner overload minus Pracownik; executeJS("OnLoadDoc") again comes last.
    /// </summary>
    private static void PrepareDeclaration(IDeklaracja2 declaration, TypDeklarEnum type, int version, int year, int month)
    {
        declaration.TypDeklar = type;
        declaration.Wersja = version;
        declaration.Rok = year;
        declaration.Miesiac = month;
        declaration.executeJS("OnLoadDoc");
    }
}
