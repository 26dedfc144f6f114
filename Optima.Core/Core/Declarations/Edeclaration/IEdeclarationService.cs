/*
 * Declares the e-declaration steps for one declaration id: generating its XML as an XmlFileDto,
 * sending a supplied XML string, receiving the UPO, or sending with a non-qualified signature. A
 * second ReceiveUpo overload addresses declarations by type, year and month instead of by id, and
 * takes a cancellation token.
 */
using CDNDeklaracje;
using Optima.Core.Declarations.Edeclaration.Dto;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Edeclaration
{
    public interface IEdeclarationService
    {
        Task<OptimaResult<XmlFileDto>> GenerateXml(int declarationId);
        Task<OptimaResult> SendDeclaration(int declarationId, string xml);
        Task<OptimaResult> ReceiveUpo(int declarationId);
        Task<OptimaResult> ReceiveUpo(TypDeklarEnum declarationType, int year, int month, System.Threading.CancellationToken cancellationToken);
        Task<OptimaResult> SendNonQualified(NonQualifiedSignatureParamsDto nonQualifiedSignatureParamsDto, int declarationId);
    }
}
