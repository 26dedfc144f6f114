/*
 * Fills the payment section (Platnosc) of a KSeF invoice from the document's payment rows and
 * header. MapPaymentInformation replaces result.Platnosc on every call. When any row is unsettled,
 * it records partial payments, payment deadlines and refund bank accounts; when every row is
 * settled, it marks the invoice as paid. A list shared with the deadline mapping collects bank
 * accounts and is attached only if it is not empty. MapPaymentForm runs last in every case and,
 * when the header has no KSeF payment form, reads the form's name from the company database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.FA3;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using Optima.Core.Abstractions;
using System.Data;
using Dapper;
using RachunekBankowy = KSeFConnector.Entity.Faktura.Base.RachunekBankowy;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers
{
    public class PaymentMapper
    {
        private readonly string systemCurrency;
        /// <summary>
        /// Used only by MapPaymentForm, to open a company database connection.
        /// </summary>
        private readonly IOptimaDbConnectionFactory dbConnectionFactory;

        public PaymentMapper(
           IOptimaDbConnectionFactory dbConnectionFactory,
            string systemCurrency)
        {
            this.dbConnectionFactory = dbConnectionFactory;
            this.systemCurrency = systemCurrency;
        }

        public async Task MapPaymentInformation(
      FA result,
      IEnumerable<DocumentPaymentModel> documentPayments,
      DocumentHeaderModel documentHeaderModel)
        {
            // A new FAPlatnosc replaces anything already on result. The static helpers below write
            // into result.Platnosc and rely on it existing.
            result.Platnosc = new FAPlatnosc();

            var paymentList = documentPayments?.ToList();
            if (paymentList != null && paymentList.Any())
            {
                var bankAccounts = new List<RachunekBankowy>();

                // One unsettled row is enough to take the partial payment and deadline path. Only
                // when all rows are settled is the invoice marked paid.
                if (paymentList.Exists(p => p.SettlementStatus != 2)) // 2 - Settled
                {
                    MapPartialPayments(result, paymentList);
                    MapPaymentDeadlines(result, paymentList, bankAccounts, systemCurrency);
                }
                else
                {
                    MapPaidPayment(result, paymentList, documentHeaderModel);
                }

                // Accounts come only from MapPaymentDeadlines, so the all-settled path never sets
                // RachunekBankowy.
                if (bankAccounts.Count > 0)
                {
                    result.Platnosc.RachunekBankowy = bankAccounts.ToArray();
                }
                       
            }

            // Runs even with null or empty payments, so a payment form is set in every case.
            await MapPaymentForm(result, documentHeaderModel);
        }

        public static void MapPartialPayments(FA result, List<DocumentPaymentModel> documentPayments)
        {
            // We will skip this if no payment is settled
            // and there is no partially settled payment
            if (documentPayments.TrueForAll(p => p.SettlementStatus != 2) &&
                !documentPayments.Exists(p => p.SettlementStatus2 == 2 && p.SettlementStatus == 1))
            {
                return;
            }

            var partialsPayments = new List<FAPlatnoscPlatnosciCzesciowe>();

            foreach (var docPayment in documentPayments)
            {
                // Fully settled rows and partially settled rows are listed here. Unsettled rows
                // without a partial settlement are skipped and appear only as deadlines.
                if (docPayment.SettlementStatus == 2 || (
                        docPayment != null &&
                        docPayment.SettlementStatus == 1 && // Podlega rozliczeniu
                        docPayment.SettlementStatus2 == 2))  // rozliczone czesciowo

                {
                    // PaymentDate is preferred, and ActualRealizationDate is used when it is null.
                    var paymentDate = docPayment.PaymentDate ?? docPayment.ActualRealizationDate;
                    // The numeric form id is parsed through its string form, so any integer
                    // parses. A value of 0 counts as no form, and the part then gets PlatnoscInna
                    // with a fixed description instead.
                    var isValidFormaPlatnosci = Enum.TryParse(docPayment.PaymentFormId.ToString(), out TFormaPlatnosci formaPlatnosci);
                    
                    var fAPlatnoscPlatnosciCzesciowe = new FAPlatnoscPlatnosciCzesciowe
                    {
                        DataZaplatyCzesciowej = paymentDate,
                        KwotaZaplatyCzesciowej = docPayment.SettledAmount,
                        FormaPlatnosci = isValidFormaPlatnosci && formaPlatnosci != 0 ? (TFormaPlatnosci?)formaPlatnosci : null,
                    };

                    var fAPlatnoscPlatnosciCzesciowe2 = (TFormaPlatnosci?)fAPlatnoscPlatnosciCzesciowe.FormaPlatnosci;
                    if(fAPlatnoscPlatnosciCzesciowe2 is null)
                    {
                        fAPlatnoscPlatnosciCzesciowe.PlatnoscInna = new PlatnoscInna
                        {
                            OpisPlatnosci = "Płatność inna."
                        };
                    }

                    partialsPayments.Add(fAPlatnoscPlatnosciCzesciowe);
                }
            }

            result.Platnosc.PlatnosciCzesciowe = partialsPayments.ToArray();
        }

        public static void MapPaymentDeadlines(FA result, List<DocumentPaymentModel> documentPayments, List<RachunekBankowy> bankAccounts, string systemCurrency = "PLN")
        {
            var paymentTerms = new List<FAPlatnoscTerminyPlatnosci>();

            foreach (var docPayment in documentPayments)
            {
                // Every unsettled row yields one term. For example, TotalAmount 1000 and
                // SettledAmount 250 give a description with 750 and the row's currency.
                if (docPayment.SettlementStatus != 2)
                {
                    // Add to payment deadline
                    var paymentTerm = new FAPlatnoscTerminyPlatnosci
                    {
                        TerminPlatnosci = docPayment.PaymentDeadline,
                    };

                    // Calculate amount due
                    var amountDue = docPayment.TotalAmount - docPayment.SettledAmount;
                    // A null or empty row currency falls back to the system currency passed in, so
                    // the description always names a currency.
                    var statusString = System.String.IsNullOrEmpty(docPayment.Currency) ? systemCurrency :
                        docPayment.Currency;

                    // Generate description
                    paymentTerm.TerminPlatnosciOpis = $"Kwota do zapłaty: {amountDue} {statusString}";

                    paymentTerms.Add(paymentTerm);

                    // Refund accounts are gathered only for rows that also produce a deadline.
                    GenerateBankAccountForRefund(docPayment, bankAccounts);
                }
            }

            result.Platnosc.TerminyPlatnosci = paymentTerms.ToArray();

        }

        static void GenerateBankAccountForRefund(DocumentPaymentModel docPayment, List<RachunekBankowy> bankAccounts)
        {
            // Only invoice rows (type 1) with a refund account (type 2) add an account; any other
            // row leaves the list unchanged.
            if (docPayment == null ||
                docPayment.DocumentType != 1 || // 1 - Invoice type
                docPayment.BankAccountType != 2)  // 2 - Invoice refund type account
            {
                return;
            }

            var bankAccount = new RachunekBankowy();
            bool hasIban = false;

            // The number is uppercased and stripped of whitespace and hyphens before it is
            // classified.
            var accountNumber = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(docPayment.BankAccountNumber.ToUpper());

            bool hasChar = accountNumber.Any(char.IsLetter);

            // A number starting with PL counts as domestic even though it contains letters. For
            // example, "pl 61-1090" becomes "PL611090" and goes to NrRachunkuPL with its prefix. A
            // number without letters is domestic too.
            if (accountNumber.Length > 2 && accountNumber.Substring(0, 2).ToUpper() == "PL")
            {
                hasChar = false;
            }

            var swiftCode = docPayment.BankSwiftCode;

            // A foreign account is added only when its SWIFT code differs from the empty string.
            // It is stored from the original number with only whitespace and hyphens removed, so
            // its letter case is kept.
            if (hasChar)    // IBAN
            {
                if (swiftCode != System.String.Empty)
                {
                    bankAccount.NrRachunkuZagr = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(docPayment.BankAccountNumber);
                    bankAccount.NrRachunkuSWIFT = swiftCode;
                    bankAccount.NazwaBanku = docPayment.BankName;
                    hasIban = true;
                }
            }
            else    // Not IBAN
            {
                // Domestic accounts are always added, and they carry the SWIFT code only when one
                // is present.
                bankAccount.NrRachunkuPL = accountNumber;
                bankAccount.NazwaBanku = docPayment.BankName;
                if (swiftCode.Length > 0)
                {
                    bankAccount.NrRachunkuSWIFT = swiftCode;
                }
                hasIban = true;
            }

            if (hasIban)
            {
                bankAccounts.Add(bankAccount);
            }
        }

        private static void MapPaidPayment(FA result, IEnumerable<DocumentPaymentModel> documentPayments, DocumentHeaderModel documentHeaderModel)
        {
            DateTime paymentDate = DateTime.MinValue;
            // The latest non-null PaymentDate among the rows is taken. When no row has one, the
            // sequence falls back to DateTime.MinValue and the header's PaymentDeadline is used
            // instead.
            paymentDate = documentPayments.Select(p => p.PaymentDate).Where(d => d.HasValue).DefaultIfEmpty(paymentDate).Max() ?? DateTime.MinValue;
            if (paymentDate == DateTime.MinValue)
            {
                paymentDate = documentHeaderModel.PaymentDeadline;
            }

            // PlZaplacono set to 1 flags the invoice as paid, with the date above as the payment
            // date.
            result.Platnosc.PlZaplacono = 1;
            result.Platnosc.PlDataZaplaty = paymentDate;
        }

        private async Task MapPaymentForm(FA result, DocumentHeaderModel documentHeaderModel)
        {
            // A positive KSeF form id is cast straight to TFormaPlatnosci. A null, zero or
            // negative id falls through to the other-payment branch.
            if (documentHeaderModel.KSeFPaymentFormId != null && documentHeaderModel.KSeFPaymentFormId > 0)
            {
                result.Platnosc.FormaPlatnosci = (TFormaPlatnosci)documentHeaderModel.KSeFPaymentFormId;
            }
            else
            {
                using var connection = dbConnectionFactory.CreateCompanyConnection();
                {
                    // Other payment is flagged, and its description is the form's name, looked up
                    // by the document's own PaymentFormId with a parameterized query. When no row
                    // matches or the name is null, the description is an empty string.
                    result.Platnosc.PlatnoscInna = 1;
                    var platnosc = result.Platnosc;
                    string? platnoscInnaOpis = await connection.QueryFirstOrDefaultAsync<string?>("select FPl_Nazwa from cdn.FormyPlatnosci where FPl_FPlId = @paymentFormId", new { paymentFormId = documentHeaderModel.PaymentFormId });
                    platnosc.OpisPlatnosci = platnoscInnaOpis ?? string.Empty;
                }
            }
        }
    }
}
