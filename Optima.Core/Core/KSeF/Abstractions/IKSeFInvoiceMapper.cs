/*
 * Declares asynchronous mapping of a TInput to an IFaktura. TInput is contravariant, so a mapper
 * for a base input type can stand in where a mapper for a derived type is expected.
 */
using KSeFConnector.Entity.Faktura;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Abstractions
{
    public interface IKSeFInvoiceMapper<in TInput>
    {
        Task<IFaktura> MapKsefInvoice(TInput input);
    }
}
