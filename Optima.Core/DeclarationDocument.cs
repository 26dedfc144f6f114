using System.Threading.Tasks;
using CDNDeklaracje;
using Optima.Results;

/// <summary>
/// An e-declaration command (generate, send, receive UPO ...): runs on the host's e-declaration
/// object for one declaration.
/// </summary>
public abstract class DeclarationDocument
{
    public abstract Task<OptimaResult> Execute(EDeklaracjaClass eDeclaration, IDeklaracja2 declaration);
}
