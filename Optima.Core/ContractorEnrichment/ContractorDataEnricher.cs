/*
 * Fills payment, category and contractor fields on imported KSeF invoice data, using the company's
 * contractor record found by the invoice NIP. Both overloads change the object passed in and
 * return that same instance. When no contractor matches, the invoice comes back unchanged.
 */
using System;
using System.Threading.Tasks;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;
using ImportedInvoiceRules;


namespace ContractorEnrichment;

/// <summary>
/// Enricher danych kontrahenta.
/// Wzbogaca dane faktury o formę płatności, termin, kategorię oraz typ kontrahenta
/// z bazy firmy, jeśli kontrahent istnieje w systemie.
/// </summary>
internal class ContractorDataEnricher : IContractorDataEnricher
{
    /// <summary>
    /// Repository that both overloads use to look up the contractor by tax id.
    /// </summary>
    private readonly IContractorRepository _contractorRepository;
    public ContractorDataEnricher(IContractorRepository contractorRepository)
    {
        _contractorRepository = contractorRepository;
    }
  
    public async Task<KSeFInvoiceMetadataDto> EnrichAsync(KSeFInvoiceMetadataDto invoice)
    {
        // A null NIP is replaced by an empty string before the lookup, so the repository is never
        // called with null.
        var contractor = await _contractorRepository.GetByContractorTaxIdentity(invoice.NIP ?? string.Empty);
        if (contractor != null)
        {
            invoice.KatId = contractor.ContractorId.HasValue ? 1 : 2;
            invoice.PodmiotTyp = contractor.PodmiotTyp;
            invoice.PodmiotId = contractor.ContractorId;
            // PodmiotMode is 1 when the contractor record carries an id, otherwise 2.
            invoice.PodmiotMode = invoice.PodmiotId.HasValue ? 1 : 2;
            // A sales register type picks the KatIDS/OpisS pair, and any other register type picks
            // BuyerCategoryId/OpisZ. The same test on the next line keeps the category id and its
            // description from the same pair.
            invoice.KatId = InvoiceRules.OutputIsSalesRegister(invoice.RejestrTyp) ? contractor.KatIDS : contractor.BuyerCategoryId;
            invoice.Kategoria = InvoiceRules.OutputIsSalesRegister(invoice.RejestrTyp) ? contractor.OpisS : contractor.OpisZ;
            invoice.FPlEId = contractor.PaymentFormId;
            // The due date is always overwritten with the acquisition date plus the contractor's
            // term in days. For example, a term of 14 gives 14 days after DataPozyskania, and a
            // null term counts as 0, so the due date equals the acquisition date.
            invoice.TerminPlatnosciE = invoice.DataPozyskania.AddDays(contractor.TerminPlatnosci ?? 0);
        }

        return invoice;
    }
    
    /// <summary>
    /// Does the same lookup as the metadata overload, but also copies the raw term and a payment
    /// form code.
    /// </summary>
    public async Task<KSeFInvoiceDto> EnrichAsync(KSeFInvoiceDto invoice)
    {
        var contractor = await _contractorRepository.GetByContractorTaxIdentity(invoice.NIP ?? string.Empty);
        if (contractor != null)
        {
            invoice.KatId = contractor.ContractorId.HasValue ? 1 : 2;
            invoice.PodmiotTyp = contractor.PodmiotTyp;
            invoice.PodmiotId = contractor.ContractorId;
            invoice.PodmiotMode = invoice.PodmiotId.HasValue ? 1 : 2;
            // The same payment form id is written to both PaymentFormCode and FPlEId.
            invoice.PaymentFormCode = contractor.PaymentFormId;
            invoice.FPlEId = contractor.PaymentFormId;
            invoice.Termin = contractor.TerminPlatnosci;
            // Unlike the metadata overload, ??= keeps a due date the invoice already has and
            // computes one only when it is missing.
            invoice.TerminPlatnosciE ??= invoice.DataPozyskania.AddDays(contractor.TerminPlatnosci ?? 0);
            invoice.KatId = InvoiceRules.OutputIsSalesRegister(invoice.RejestrTyp) ? contractor.KatIDS : contractor.BuyerCategoryId;
            invoice.Kategoria = InvoiceRules.OutputIsSalesRegister(invoice.RejestrTyp) ? contractor.OpisS : contractor.OpisZ;
        }

        return invoice;
    }
}
