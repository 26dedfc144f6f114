using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CDNDeklaracje;
using Optima.Results;
using SendMessages;

namespace EdeclarationCommands;

/// <summary>
/// Sends the declaration's XML through the host's e-declaration object, which signs it and gets
/// the reference number of the sent document; the XML is checked against its schema first
/// (DocumentValidator).
/// </summary>
internal class SendDeclarationCommand : DeclarationDocument
{
	private readonly SendMessageFactory _sendMessageFactory;

	public SendDeclarationCommand(SendMessageFactory sendMessageFactory, string xml)
	{
		_sendMessageFactory = sendMessageFactory;
		Xml = xml;
	}

	public string Xml { get; }

	public override Task<OptimaResult> Execute(EDeklaracjaClass eDeclaration, IDeklaracja2 declaration)
	{
		string referenceNumber;
		try
		{
			referenceNumber = eDeclaration.Wyslij(declaration, Xml);
		}
		catch (COMException e)
		{
			return Task.FromResult(OptimaResult.Fail(_sendMessageFactory.FormatSendError(declaration, e.Message)));
		}

		return Task.FromResult(string.IsNullOrEmpty(referenceNumber)
			? OptimaResult.Fail(_sendMessageFactory.BuildSendFailError(declaration))
			: OptimaResult.Ok(_sendMessageFactory.BuildSendSuccessInfo(declaration)));
	}
}
