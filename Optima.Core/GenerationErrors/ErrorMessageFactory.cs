/*
 * Builds error DTOs for unexpected failures. It passes a resource text through the injected
 * SmartFormatter without any arguments and wraps the formatted string in an ErrorDto.
 */
using Optima.Core.Declarations.Edeclaration.Resources;
using Optima.Results.Messages;
using SmartFormat;

namespace GenerationErrors;

internal class ErrorMessageFactory
{
	private readonly SmartFormatter _smartFormatter;

	public ErrorMessageFactory(SmartFormatter smartFormatter)
	{
		_smartFormatter = smartFormatter;
	}

	/// <summary>
	/// The command handler's catch block returns this as its only failure message.
	/// </summary>
	public ErrorDto UnexpectedError()
	{
		return new ErrorDto(_smartFormatter.Format(EdeclarationResources.UnexpectedError));
	}

	public ErrorDto UnexpectedJpkError()
	{
		return new ErrorDto(_smartFormatter.Format(EdeclarationResources.UnexpectedJpkError));
	}
}
