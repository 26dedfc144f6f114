/*
 * Declares sending a JPK by id together with signed metadata, and fetching that JPK's metadata XML
 * as an XmlFileDto.
 */
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Jpk.Send
{
    public interface IJpkV7TaxReturnSender
    {
        Task<OptimaResult> Send(int jpkId, string signedJpkMetadata);

        Task<OptimaResult<XmlFileDto>> GetJpkMetadataXml(int jpkId);
    }
}
