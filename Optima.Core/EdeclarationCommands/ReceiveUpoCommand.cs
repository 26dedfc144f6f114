using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CDNDeklaracje;
using Optima.Results;
using ReceiveMessages;

namespace EdeclarationCommands;

/// <summary>
/// Receives the official receipt (UPO) of the sent declaration through the host's e-declaration
/// object; a receipt not given yet is a warning.
/// </summary>
internal class ReceiveUpoCommand : DeclarationDocument
{
	private readonly ReceiveMessageFactory _receiveMessageFactory;

	public ReceiveUpoCommand(ReceiveMessageFactory receiveMessageFactory)
	{
		_receiveMessageFactory = receiveMessageFactory;
	}

	public string Upo { get; private set; }

	public override Task<OptimaResult> Execute(EDeklaracjaClass eDeclaration, IDeklaracja2 declaration)
	{
		try
		{
			Upo = eDeclaration.OdbierzUPO(declaration);
		}
		catch (COMException e)
		{
			return Task.FromResult(OptimaResult.Fail(_receiveMessageFactory.BuildReceiveUpoError(declaration, e.Message)));
		}

		return Task.FromResult(string.IsNullOrEmpty(Upo)
			? OptimaResult.Fail(_receiveMessageFactory.BuildReceiveUpoFailWarning(declaration))
			: OptimaResult.Ok(_receiveMessageFactory.BuildReceiveUpoSuccessInfo(declaration)));
	}
}
