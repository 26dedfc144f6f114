/*
 * Builds the messages shown after receiving a UPO for declarations. The Build methods pass the
 * declaration and three resource variants (default, employee and owner) to the declaration message
 * factory. The Format methods fill only the default text through SmartFormatter, inserting the
 * declaration group name and then an identifier or an error message as positional arguments. Here
 * a UPO failure becomes a warning, while a receive error becomes an ErrorDto.
 */
using CDNDeklaracje;
using Optima.Core.Abstractions;
using Optima.Core.Declarations;
using Optima.Core.Declarations.Edeclaration.Resources;
using Optima.Results.Messages;
using SmartFormat;

namespace ReceiveMessages;

internal class ReceiveMessageFactory
{
	private readonly IDeclarationMessageFactory _declarationMessageFactory;
	private readonly SmartFormatter _smartFormatter;
	private readonly IOptimaApplication _optimaApplication;

	public ReceiveMessageFactory(IDeclarationMessageFactory declarationMessageFactory, SmartFormatter smartFormatter, IOptimaApplication optimaApplication)
	{
		_declarationMessageFactory = declarationMessageFactory;
		_smartFormatter = smartFormatter;
		_optimaApplication = optimaApplication;
	}

	public InformationDto BuildReceiveUpoSuccessInfo(IDeklaracja2 declaration)
	{
		return _declarationMessageFactory.CreateInformation(
			declaration,
			EdeclarationResources.ReceiveUpoSuccessDefaultInfo,
			EdeclarationResources.ReceiveUpoSuccessEmployeeInfo,
			EdeclarationResources.ReceiveUpoSuccessOwnerInfo
		);
	}

	public InformationDto FormatReceiveUpoSuccessInfo(TypDeklarEnum typeDeclar, string declarationIdentifier)
	{
		return new InformationDto(_smartFormatter.Format(
			EdeclarationResources.ReceiveUpoSuccessDefaultInfo,
			typeDeclar.GetDeclarationGroupName(), declarationIdentifier
		));
	}
	
	public WarningDto BuildReceiveUpoFailWarning(IDeklaracja2 declaration)
	{
		return _declarationMessageFactory.CreateWarning(
			declaration,
			EdeclarationResources.ReceiveUpoFailDefaultWarn,
			EdeclarationResources.ReceiveUpoFailEmployeeWarn,
			EdeclarationResources.ReceiveUpoFailOwnerWarn
		);
	}

	public WarningDto FormatReceiveUpoFailWarning(TypDeklarEnum typeDeclar, string declarationIdentifier)
	{
		return new WarningDto(_smartFormatter.Format(
			EdeclarationResources.ReceiveUpoFailDefaultWarn,
			typeDeclar.GetDeclarationGroupName(), declarationIdentifier)
		);
	}

	/// <summary>
	/// Only the declaration type is read from the declaration, so for the same type this gives
	/// exactly the same text as FormatReceiveUpoError.
	/// </summary>
	public ErrorDto BuildReceiveUpoError(IDeklaracja2 declaration, string errorMessage)
	{
		return FormatReceiveUpoError(declaration.TypDeklar, errorMessage);
	}

	public ErrorDto FormatReceiveUpoError(TypDeklarEnum typeDeclar, string errorMessage)
	{
		return new ErrorDto(_smartFormatter.Format(
			EdeclarationResources.ReceiveUpoError,
			typeDeclar.GetDeclarationGroupName(), errorMessage));
	}

	public ErrorDto FormatNoDeclarationsError(TypDeklarEnum typeDeclar)
	{
		// The company database name is the first argument and the declaration label the second.
		return new ErrorDto(_smartFormatter.Format(EdeclarationResources.ReceiveUpoNoDeclarationsWarn, _optimaApplication.GetCompanyDatabaseName(), GetDeclarationNames(typeDeclar)));
	}

	private static string GetDeclarationNames(TypDeklarEnum typeDeclar)
	{
		// Both PIT-36 variants map to one combined label. For example, dUPL_PIT36_PIT36L and
		// dPIT36_PIT36L both give "PIT-36/PIT-36L", and every other type falls back to its group
		// name.
		return typeDeclar switch
		{
			TypDeklarEnum.dUPL_PIT36_PIT36L => "PIT-36/PIT-36L",
			TypDeklarEnum.dPIT36_PIT36L => "PIT-36/PIT-36L",
			var _ => typeDeclar.GetDeclarationGroupName()
		};
	}
}
