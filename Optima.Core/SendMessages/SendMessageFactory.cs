/*
 * Builds the messages for sending e-declarations and for generating their XML. The Build methods
 * pass the declaration and default, employee and owner resource variants to the declaration
 * message factory. The Format methods fill the default or error text through SmartFormatter, with
 * the declaration group name first and then an identifier or error message. Unlike the receive
 * messages, a failed send is reported as an error rather than a warning.
 */
using CDNDeklaracje;
using Optima.Core.Declarations;
using Optima.Core.Declarations.Edeclaration.Resources;
using Optima.Results.Messages;
using SmartFormat;

namespace SendMessages;

internal class SendMessageFactory
{
	private readonly IDeclarationMessageFactory _declarationMessageFactory;
	private readonly SmartFormatter _smartFormatter;

	public SendMessageFactory(IDeclarationMessageFactory declarationMessageFactory, SmartFormatter smartFormatter)
	{
		_declarationMessageFactory = declarationMessageFactory;
		_smartFormatter = smartFormatter;
	}

	public InformationDto BuildSendSuccessInfo(IDeklaracja2 declaration)
	{
		return _declarationMessageFactory.CreateInformation(
			declaration,
			EdeclarationResources.SendEdeclarationSuccessDefaultInfo,
			EdeclarationResources.SendEdeclarationSuccessEmployeeInfo,
			EdeclarationResources.SendEdeclarationSuccessOwnerInfo
		);
	}

	/// <summary>
	/// Takes only a type and an identifier, so it can be used when no declaration object is at
	/// hand.
	/// </summary>
	public InformationDto FormatSendSuccessInfo(TypDeklarEnum typeDeclar, string declarationIdentifier)
	{
		return new InformationDto(_smartFormatter.Format(
			EdeclarationResources.SendEdeclarationSuccessDefaultInfo,
			typeDeclar.GetDeclarationGroupName(), declarationIdentifier
		));
	}

	/// <summary>
	/// A failed send is always an ErrorDto here.
	/// </summary>
	public ErrorDto BuildSendFailError(IDeklaracja2 declaration)
	{
		return _declarationMessageFactory.CreateError(
			declaration,
			EdeclarationResources.SendEdeclarationFailDefaultError,
			EdeclarationResources.SendEdeclarationFailEmployeeError,
			EdeclarationResources.SendEdeclarationFailOwnerError
		);
	}

	public ErrorDto FormatSendFailError(TypDeklarEnum typeDeclar, string declarationIdentifier)
	{
		return new ErrorDto(_smartFormatter.Format(
			EdeclarationResources.SendEdeclarationFailDefaultError,
			typeDeclar.GetDeclarationGroupName(), declarationIdentifier)
		);
	}

	/// <summary>
	/// The group name is read from the declaration object itself rather than from a type value.
	/// </summary>
	public ErrorDto FormatSendError(IDeklaracja2 declaration, string errorMessage)
	{
		return new ErrorDto(_smartFormatter.Format(
			EdeclarationResources.SendEdeclarationError,
			declaration.GetDeclarationGroupName(), errorMessage
		));
	}

	public InformationDto BuildGenerateXmlSuccessInfo(IDeklaracja2 declaration)
	{
		return _declarationMessageFactory.CreateInformation(
			declaration,
			EdeclarationResources.GenerateXmlSuccessDefaultInfo,
			EdeclarationResources.GenerateXmlSuccessEmployeeInfo,
			EdeclarationResources.GenerateXmlSuccessOwnerInfo
		);
	}

	/// <summary>
	/// Uses the same three-variant pattern as the send failure, but with the XML generation
	/// resources.
	/// </summary>
	public ErrorDto BuildGenerateXmlFailError(IDeklaracja2 declaration)
	{
		return _declarationMessageFactory.CreateError(
			declaration,
			EdeclarationResources.GenerateXmlFailDefaultError,
			EdeclarationResources.GenerateXmlFailEmployeeError,
			EdeclarationResources.GenerateXmlFailOwnerError
		);
	}

	/// <summary>
	/// Here errorMessage fills the second placeholder, after the declaration group name.
	/// </summary>
	public ErrorDto FormatGenerateXmlError(IDeklaracja2 declaration, string errorMessage)
	{
		return new ErrorDto(_smartFormatter.Format(
			EdeclarationResources.GenerateXmlError,
			declaration.GetDeclarationGroupName(), errorMessage
		));
	}
}
