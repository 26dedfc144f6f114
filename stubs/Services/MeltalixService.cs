// Stand-in for the program's SOAP invoice service: the calls the program makes, done on an
// in-process store of invoices (data, PDF and status) per service address and API key, shared
// like the server by every client. A store new to this process is seeded from
// MeltalixService.json beside the program when there is one. Calls need a session key the
// service gave out.
namespace Meltalix.Business.ExternalApi
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    public class MeltalixService
    {
        class Seed
        {
            public string apiKey { get; set; } = string.Empty;
            public invoice invoice { get; set; }
        }

        static readonly ConcurrentDictionary<string, bool> sessions = new ConcurrentDictionary<string, bool>();
        static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, invoice>> stores =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, invoice>>();

        readonly ConcurrentDictionary<string, invoice> invoices;

        public MeltalixService(string url)
        {
            invoices = stores.GetOrAdd(url ?? string.Empty, u => Load());
        }

        static ConcurrentDictionary<string, invoice> Load()
        {
            var store = new ConcurrentDictionary<string, invoice>();
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeltalixService.json");
            if (File.Exists(file))
                foreach (var s in JsonConvert.DeserializeObject<List<Seed>>(File.ReadAllText(file)))
                    store[Key(s.apiKey, s.invoice.id)] = s.invoice;
            return store;
        }

        static string Key(string apiKey, string idMob)
        {
            return (apiKey ?? string.Empty) + "\n" + idMob;
        }

        public string OpenSession()
        {
            var key = Guid.NewGuid().ToString("N");
            sessions[key] = true;
            return key;
        }

        /// <summary>
        /// Puts an invoice into the API key's account, as its client sends it in.
        /// </summary>
        public void AddInvoice(string apiKey, invoice invoice)
        {
            invoices[Key(apiKey, invoice.id)] = invoice;
        }

        /// <summary>
        /// The client's invoices (or corrections) sold in the range, both ends included.
        /// </summary>
        public invoice[] getInvoices(string sessionKey, string apiKey, string nip, DateTime dateFrom, DateTime dateTo, bool corrections)
        {
            CheckSession(sessionKey);
            return invoices.Where(i => i.Key.StartsWith(Key(apiKey, string.Empty)) && i.Value.sellerNip == nip && i.Value.isCorrection == corrections
                && i.Value.saleDate.Date >= dateFrom.Date && i.Value.saleDate.Date <= dateTo.Date).Select(i => i.Value).OrderBy(i => i.saleDate).ToArray();
        }

        /// <summary>
        /// Sets the status; status gets back the status the service now holds.
        /// </summary>
        public void setInvoiceStatus(string sessionKey, string apiKey, string idMob, ref string status)
        {
            CheckSession(sessionKey);
            var invoice = Find(apiKey, idMob);
            invoice.status = status;
            status = invoice.status;
        }

        public Task setInvoiceStatusAsync(string sessionKey, string apiKey, string idMob, string status)
        {
            return Task.Run(() => setInvoiceStatus(sessionKey, apiKey, idMob, ref status));
        }

        /// <summary>
        /// The invoice's PDF as Base64; null with msg telling why when there is none.
        /// </summary>
        public string getInvoicePdfById(string sessionKey, string apiKey, string idMob, out string msg)
        {
            CheckSession(sessionKey);
            if (!invoices.TryGetValue(Key(apiKey, idMob), out var invoice) || invoice.pdf == null)
            {
                msg = "Brak pliku faktury " + idMob;
                return null;
            }
            msg = string.Empty;
            return Convert.ToBase64String(invoice.pdf);
        }

        static void CheckSession(string sessionKey)
        {
            if (sessionKey == null || !sessions.ContainsKey(sessionKey))
                throw new InvalidOperationException("Nieprawidłowy klucz sesji");
        }

        invoice Find(string apiKey, string idMob)
        {
            if (!invoices.TryGetValue(Key(apiKey, idMob), out var invoice))
                throw new InvalidOperationException("Brak faktury " + idMob);
            return invoice;
        }
    }
}
