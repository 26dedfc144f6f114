/*
 * Fills an invoice's local payment form id, asking the repository by the KSeF payment form id
 * first and by payment form name only when that finds nothing.
 */
using System.Threading.Tasks;
using Optima.Core.KSeF.Imports.Dto;
using Optima.Core.KSeF.Imports.Abstractions;

namespace KsefPaymentMethods
{
    internal class PaymentMethodEnricher : IPaymentMethodEnricher
    {
        private readonly IPaymentMethodsRepository paymentMethodsRepository;

        public PaymentMethodEnricher(IPaymentMethodsRepository repository)
        {
            paymentMethodsRepository = repository;
        }

        public async Task<KSeFInvoiceDto> EnrichAsync(KSeFInvoiceDto invoice)
        {
            int? id = await paymentMethodsRepository.GetPaymentFormIdByKsefIdAsync(invoice.FormaPlatnosciId);
            if (!id.HasValue)
                id = await paymentMethodsRepository.GetPaymentFormIdByNameAsync(invoice.FormaPlatnosci);

            // When neither lookup finds an id, the invoice's existing PaymentFormId is kept; the
            // same instance is changed and returned.
            if (id.HasValue) invoice.PaymentFormId = id;

            return invoice;
        }
    }
}
