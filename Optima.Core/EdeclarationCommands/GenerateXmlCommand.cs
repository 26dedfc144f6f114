/*
 * Has the host's e-declaration object generate a declaration's XML, keeps it in Xml and reports
 * through the send message factory, synchronously, returning a completed task; a COM error becomes
 * a failure built from its message.
 */
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CDNDeklaracje;
using Optima.Results;
using SendMessages;

namespace EdeclarationCommands;

/// <summary>
/// Has the host's e-declaration object generate the declaration's XML and keeps it, to be sent by
/// a SendDeclarationCommand.
/// </summary>
internal class GenerateXmlCommand : DeclarationDocument
{
	private readonly SendMessageFactory _sendMessageFactory;

	public GenerateXmlCommand(SendMessageFactory sendMessageFactory)
	{
		_sendMessageFactory = sendMessageFactory;
	}

	/// <summary>
	/// Null until Execute succeeds; when generation throws, the previous value stays.
	/// </summary>
	public string Xml { get; private set; }

	public override Task<OptimaResult> Execute(EDeklaracjaClass eDeclaration, IDeklaracja2 declaration)
	{
		try
		{
			Xml = eDeclaration.GenerujXML(declaration);
		}
		catch (COMException e)
		{
			return Task.FromResult(OptimaResult.Fail(_sendMessageFactory.FormatGenerateXmlError(declaration, e.Message)));
		}

		// A null or empty XML is a failure even though it was stored in Xml.
		return Task.FromResult(string.IsNullOrEmpty(Xml)
			? OptimaResult.Fail(_sendMessageFactory.BuildGenerateXmlFailError(declaration))
			: OptimaResult.Ok(_sendMessageFactory.BuildGenerateXmlSuccessInfo(declaration)));
	}
}
