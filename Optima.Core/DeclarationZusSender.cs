/*
 * Prepares DRA declarations for direct submission to ZUS. For a month, a query picks the
 * highest-numbered DRA declaration in each DKN_PraID group. Each one is opened in its own session
 * and rejected if it is already locked or already has filled form JSON. Otherwise it is
 * recalculated, locked and saved. Per-declaration outcomes are collected after a leading
 * information message and merged. Each declaration catches its own exceptions, so one failure does
 * not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CDNBase;
using CDNDeklaracje;
using Dapper;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.Declarations.Dra.Subservices;
using Optima.Core.Declarations.Lock.Resources;
using Optima.Results;
using Optima.Results.Abstraction;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;

internal class DeclarationZusSender : ISendToZusService
{
    /// <summary>
    /// This value is the DkN_TypDeklar filter in the query, and it is cast to TypDeklarEnum for the
    /// warning messages.
    /// </summary>
    private const int DraDeclarationType = 120;

    private readonly IOptimaApplication _optimaApp;

    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
    private readonly IDeclarationLockResourceService _resources;
    private readonly ILogger<DeclarationZusSender> _logger;

    public DeclarationZusSender(IOptimaApplication optimaApp, IOptimaDbConnectionFactory optimaDbConnectionFactory, ILogger<DeclarationZusSender> logger, IDeclarationLockResourceService resources)
    {
        _optimaApp = optimaApp;
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
        _logger = logger;
        _resources = resources;
    }

    public async Task<OptimaResult> PrepareDeclarationsToSend(YearMonth yearMonth)
    {
        // The information message is added first, so it comes before every per-declaration
        // outcome.
        var results = new List<OptimaResult>
            { OptimaResult.Ok(new InformationDto(DeclarationLockInformationResources.PrepareZusDraToSend)) };

        var declarationIds = await GetDeclarationIdToPrepareToSend(yearMonth);
        if (declarationIds.Any())
        {
            // PrepareDeclarationToSend catches its own exceptions, so a failing id adds a failed
            // entry instead of aborting the batch.
            results.AddRange(declarationIds.Select(PrepareDeclarationToSend));
        }
        else
        {
            // A month with no matching declarations gives a failure rather than an empty success.
            results.Add(OptimaResult.Fail(new ErrorDto(DeclarationLockErrorResources.NoDraToPrepare)));
        }

        return OptimaResult.MergeAllOk(results);
    }

    public OptimaResult PrepareDeclarationToSend(int declarationId)
    {
        try
        {
            using var session = _optimaApp.CreateSession();

            var decla = session.CreateObject<IDeklaracja2>(declarationId);

            // Checks run before any property is changed, so a rejected declaration is left
            // untouched.
            var canBeSendResult = CanBeSendToZus(decla);
            if (canBeSendResult.IsFail)
            {
                return canBeSendResult;
            }

            PrepareDeclarationToSend(decla, session);

            return GetResultFromDeclarationToSend(decla);
        }
        catch (Exception e)
        {
            // Exception details go only to the debug log; the caller receives a generic message.
            _logger.LogDebug(e, "Dra Declaration {DeclarationId} failed during preparation to send directly to ZUS", declarationId);
            return OptimaResult.Fail(new ErrorDto(DeclarationLockErrorResources.DraFailToPrepare));
        }
    }

    private async Task<int[]> GetDeclarationIdToPrepareToSend(YearMonth yearMonth)
    {
        var param = new { DeclarationType = DraDeclarationType, YearMonth = yearMonth.AsInt() };
        // DENSE_RANK ordered by DKN_Numer descending gives rank 1 to the highest number in each
        // DKN_PraID group. For numbers 1, 2 and 3, only the id with number 3 is returned. Rows
        // that tie on the highest number all get rank 1, so each of them is returned.
        const string sql = "SELECT d.DkN_DkNID " +
                     "FROM (SELECT DkN_DkNID, DENSE_RANK() OVER (PARTITION BY DKN_PraID ORDER BY DKN_Numer DESC) numer_rank " +
                     "FROM CDN.DeklNag " +
                     "WHERE DkN_TypDeklar = @DeclarationType " +
                     "AND DkN_RokMiesiac = @YearMonth) d " +
                     "WHERE d.numer_rank = 1";
        using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
        return (await connection.QueryAsync<int>(sql, param)).ToArray();
    }
    private static void PrepareDeclarationToSend(IDeklaracja2 decl, IOptimaSession session)
    {
        // The edit mode and callback flags are set before Policz so the calculation runs with them
        // in place.
        decl.DeclarationWebEditMode = DeclarationWebEditModeEnum.DeclarationWEBEditMode_Computation;
        decl.DeclarationWebCallOnCalculate = 0;
        decl.DeclarationWebCallAfterCalculate = 1;
        decl.Policz();
        // The lock is set after calculating and saved together with the results; a later run then
        // hits the Zablokowana check and returns a warning.
        decl.Zablokowana = 1;
        session.Save();
    }

    private OptimaResult GetResultFromDeclarationToSend(IDeklaracja2 decl)
    {
        var period = GetDeclarationPeriod(decl);
        var ownerName = GetDeclarationOwnerName(decl);

        // If the owner name cannot be resolved, a success message with only the period is
        // returned.
        if (ownerName.IsSuccess)
        {
            return OptimaResult.Ok(new IOptimaResultMessage[] { _resources.Info.DraPrepareForOwnerSuccess(ownerName.Value, period) });
        }
        return OptimaResult.Ok(new IOptimaResultMessage[] { _resources.Info.DraPrepareSuccess(period) });
    }

    private OptimaResult CanBeSendToZus(IDeklaracja2 declaration)
    {
        // A locked declaration is reported before the JSON check, so it always receives the
        // "already locked" warning.
        if (declaration.Zablokowana == 1)
        {
            return OptimaResult.Fail(new IOptimaResultMessage[]
                { _resources.Warning.DraAlreadyLocked((TypDeklarEnum)DraDeclarationType, GetDeclarationPeriod(declaration)) });
        }
        // Non-empty FilledFormJson is treated as already prepared.
        if (!string.IsNullOrEmpty(declaration.FilledFormJson))
        {
            return OptimaResult.Fail(new IOptimaResultMessage[]
                { _resources.Warning.DraAlreadyPreparedToSend((TypDeklarEnum)DraDeclarationType, GetDeclarationPeriod(declaration)) });
        }

        return OptimaResult.Ok();
    }

    private Result<string> GetDeclarationOwnerName(IDeklaracja2 declaration)
    {
        try
        {
            // Uses the first day of the declaration's month in UTC; an invalid Rok or Miesiac
            // throws and ends in Fail.
            var declarationMonthDate = new DateTime(declaration.Rok, declaration.Miesiac, 1, 0, 0, 0, DateTimeKind.Utc);
            // A failed cast or any COM exception lands in the catch block, which also returns
            // Fail.
            var employee = (CDNPrac.Historia)declaration.Pracownik.GetHistoriaAktualna(declarationMonthDate, 0);
            return employee != null
                ? Result.Ok($"{employee.Imie1} {employee.Nazwisko}")
                : Result<string>.Fail();
        }
        catch
        {
            return Result<string>.Fail();
        }
    }

    private static string GetDeclarationPeriod(IDeklaracja2 declaration)
    {
        // Returns null when the IdentyfikatorDra value is null, and that null is passed into the
        // messages.
        return declaration.get_Wartosc("IdentyfikatorDra")?.ToString();
    }
}
