/*
 * Runs a declaration document command against a declaration loaded by id, but only after an
 * e-declaration access check and a validation of the document against that declaration have both
 * passed. Execute checks access first, then opens a session, loads the declaration and validates
 * it. ExecuteWithLogin then hands the command a fresh EDeklaracjaClass carrying the application
 * login, awaits it, clears the login and saves the session. The three step results are merged into
 * one, and any exception inside Execute is logged and returned as a generic unexpected-error
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CDNDeklaracje;
using DeclarationValidation;
using GenerationErrors;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Declarations.Edeclaration.Checkers;
using Optima.Results;
using Optima.Results.Abstraction;

namespace CommandHandlers;

internal class EdeclarationCommandHandler : DeclarationOperations.IDeclarationOperation
{
	private readonly IOptimaApplication _optimaApplication;
	private readonly ILogger<EdeclarationCommandHandler> _logger;
	private readonly ErrorMessageFactory _edeclarationResultMessagesFactory;
	private readonly IDocumentValidator _documentValidator;
	private readonly IEdeclarationAccessChecker _edeclarationAccessChecker;

	public EdeclarationCommandHandler(
		ILogger<EdeclarationCommandHandler> logger,
		IOptimaApplication optimaApplication,
		IDocumentValidator documentValidator,
		ErrorMessageFactory edeclarationResultMessagesFactory,
		IEdeclarationAccessChecker edeclarationAccessChecker)
	{
		_logger = logger;
		_optimaApplication = optimaApplication;
		_documentValidator = documentValidator;
		_edeclarationResultMessagesFactory = edeclarationResultMessagesFactory;
		_edeclarationAccessChecker = edeclarationAccessChecker;
	}

	public async Task<OptimaResult> Execute(DeclarationDocument edeclarationCommand, int declarationId)
	{
		try
		{
			// An access failure returns straight away, before any session is opened or the
			// declaration is loaded.
			var edeclarationAccessResult = _edeclarationAccessChecker.CheckAccess();
			if (edeclarationAccessResult.IsFail)
			{
				return edeclarationAccessResult;
			}

			// The using declaration disposes the session when the try block ends, after the
			// awaited command, so the save in RemoveLogin runs on a session that is still open.
			using var session = _optimaApplication.CreateSession();

			var declaration = session.CreateObject<IDeklaracja2>(declarationId);
			var checkResult = _documentValidator.Check(edeclarationCommand, declaration);
			if (checkResult.IsFail)
			{
				// The returned failure is built from the access result, which passed, with the
				// validation messages added and the whole marked as failed.
				return edeclarationAccessResult.With(checkResult.Messages).AsFail();
			}

			// The login is set, the command run to completion and then the login cleared and the
			// session saved, all within this task.
			var executeTask = ExecuteWithLogin(session, edeclarationCommand, declaration);
			// The list keeps the order access, validation, execution, so messages from every step
			// reach MergeAllOk.
			var results = new List<IOptimaResult> { edeclarationAccessResult, checkResult };
			var executeResult = await executeTask;
			results.Add(executeResult);

			return OptimaResult.MergeAllOk(results);
		}
		catch (Exception e)
		{
			// Logs the runtime type name of the command, so the log shows which
			// DeclarationDocument subtype failed.
			_logger.LogError(e, "Declaration {DeclarationId} failed for eDeclaration Command {Command}", declarationId,
				edeclarationCommand.GetType().Name);
			return OptimaResult.Fail(_edeclarationResultMessagesFactory.UnexpectedError());
		}
	}

	/// <summary>
	/// Gives the command the current login until the command has finished, then clears
	/// it.
	/// </summary>
	private async Task<OptimaResult> ExecuteWithLogin(IOptimaSession session, DeclarationDocument edeclarationCommand, IDeklaracja2 declaration)
	{
		// A new EDeklaracjaClass is created for each call, so the login set here is never shared
		// between commands.
		var eDeclaration = new EDeklaracjaClass { Login = _optimaApplication.Login };
		var result = await edeclarationCommand.Execute(eDeclaration, declaration);
		RemoveLogin(session, eDeclaration);
		return result;
	}

	private void RemoveLogin(IOptimaSession session, EDeklaracjaClass eDeclaration)
	{
		// The login is nulled only after the command has completed, and the session is then saved.
		eDeclaration.Login = null;
		session.Save();
	}
}
