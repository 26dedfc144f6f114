/*
 * Read-only pair of a KSeF confirmation object and a typed invoice status, both set only through
 * the constructor and never changed afterwards.
 */
using KSeFConnector.ApiKsef.Models.Sessions;
using KSeFConnector.ApiKsef.Models.Status;

namespace Optima.Core.KSeF.Exports.Dto
{
    public class KSeFUpoDto
    {
        public Potwierdzenie Result { get; private set; }
        public StatusInfo<InvoiceStatusEnum> InvoiceStatus { get; private set; }

        public KSeFUpoDto(Potwierdzenie result, StatusInfo<InvoiceStatusEnum> invoiceStatus)
        {
            Result = result;
            InvoiceStatus = invoiceStatus;
        }
    }
}
