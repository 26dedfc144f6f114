using Common.Core.Items;
using Common.Enums;
using Ksef.Logic;
using KSeFConnector;
using KSeFConnector.ApiKsef.Models.Invoices;
using KSeFConnector.Entity.Enums;
using Meltalix.Business;
using Meltalix.DB;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Scan.Helpers
{
    /// <summary>
    /// Takes a client's invoices of a date range from KSeF with the client's token: each one not
    /// taken before becomes a document of the client (status PobranieZApi) with the invoice read
    /// from its XML: number, issue date and the other party (the seller of a purchase, the buyer
    /// of a sale). Faktury holds the new documents.
    /// </summary>
    public class KsefDownloaderHelper
    {
        /// <summary>
        /// The client whose NIP is the KSeF context and whose token logs in; every stored document
        /// belongs to it.
        /// </summary>
        private readonly Kontrahenci klient;
        private readonly ContextApp context;

        public Dictionary<Faktura, DaneFaktury> Faktury { get; } = new Dictionary<Faktura, DaneFaktury>();

        public KsefDownloaderHelper(Kontrahenci klient, ContextApp context)
        {
            this.klient = klient;
            this.context = context;
        }

        public void Download(IProgress<ProgressItem> progress, DateTime od, DateTime @do, TypFakturyKsef typ)
        {
            // A missing or unparseable KSEF_CONNECTION_MODE falls back to Production.
            if (!Enum.TryParse(ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.KSEF_CONNECTION_MODE, context.DbSession), out ConnectionMode mode))
                mode = ConnectionMode.Production;
            var client = new Client(new ClientParameters { ContextIdentifierValue = klient.NIP, ConnectionMode = mode });
            var login = client.AuthorizationWithKsefTokenAsync(klient.KsefToken).Result;
            // The message comes from the web service error when there is one, else from the
            // component error.
            if (!login.IsSuccess) throw new Exception("KSeF: " + (login.WebServiceError ?? login.ComponentError).Message);

            var request = new QueryInvoiceRequest
            {
                SubjectType = typ == TypFakturyKsef.Zakupowe ? SubjectType.Subject2 : SubjectType.Subject1,
                DateRange = new DateRange { DateType = DateType.Issue, From = od.Date, To = @do.Date.AddDays(1).AddTicks(-1) }
            };
            var found = new List<InvoiceSummary>();
            QueryInvoiceMetadataResponse page;
            do
            {
                // The offset is the number of invoices gathered so far; pages are read until
                // HasMore is false.
                page = client.QueryInvoiceMetadataAsync(request, pageOffset: found.Count).Result.Value;
                found.AddRange(page.Invoices);
            }
            while (page.HasMore);

            progress?.Report(new ProgressItem { MaxValue = found.Count });
            for (int i = 0; i < found.Count; i++)
            {
                var numer = found[i].KsefNumber;
                progress?.Report(new ProgressItem { Value = i + 1, Message = $"KSeF: {found[i].InvoiceNumber}" });
                // Skips invoices already stored for this client under the same KSeF number, so a
                // repeated range adds only new ones.
                if (context.DbSession.Query<DaneFaktury>().Any(d => d.Kontrahent.ID == klient.ID && d.NumerKsef == numer)) continue;

                var entity = (KSeFConnector.Entity.Faktura.FA3.Faktura)client.GetInvoiceAsync(numer, null, null).Result.Value.Entity;
                var podmiot = typ == TypFakturyKsef.Zakupowe
                    ? new Kontrahent { NIP = entity.Podmiot1.DaneIdentyfikacyjne.NIP, Nazwa = entity.Podmiot1.DaneIdentyfikacyjne.Nazwa }
                    : new Kontrahent { NIP = entity.Podmiot2.DaneIdentyfikacyjne.NIP, Nazwa = entity.Podmiot2.DaneIdentyfikacyjne.Nazwa };
                // FlagaNip is true only when the other party has a NIP.
                podmiot.FlagaNip = !string.IsNullOrEmpty(podmiot.NIP);
                var faktura = new Faktura
                {
                    NrFaktury = new NrFakturyClass { NrFaktury = entity.Fa.NumerFaktury, FlagaNrFaktury = true },
                    Data = new DataClass { Data = entity.Fa.DataWystawienia.ToString("dd-MM-yyyy") },
                    Kontrahent = podmiot
                };
                var df = new DaneFaktury
                {
                    Kontrahent = klient,
                    DaneFakturyType = typ == TypFakturyKsef.Zakupowe ? DaneFakturyType.Zakupowa : DaneFakturyType.Sprzedazowa,
                    Status = DaneFakturyStatus.PobranieZApi,
                    DataSkanowania = DateTime.Now,
                    PrzetworzonoPlik = false,
                    Local = true,
                    NumerKsef = numer,
                    Xml = Faktura.SerializeObject(faktura)
                };
                // Each document commits in its own transaction, so one that fails later leaves the
                // earlier ones saved.
                using (var transaction = context.DbSession.BeginTransaction())
                {
                    context.DbSession.Save(df);
                    transaction.Commit();
                }
                // Keyed by the new Faktura instance.
                Faktury[faktura] = df;
            }
        }
    }
}
