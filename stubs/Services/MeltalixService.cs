// Stand-in for the program's SOAP invoice service: the calls the program makes, done on an
// in-process store of invoices (PDF and status) per API key, shared like the server by every
// client. Calls need a session key the service gave out.
namespace Meltalix.Business.ExternalApi
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    public class MeltalixService
    {
        class Invoice
        {
            public byte[] Pdf;
            public string Status = "0";
        }

        static readonly ConcurrentDictionary<string, bool> sessions = new ConcurrentDictionary<string, bool>();
        static readonly ConcurrentDictionary<string, Invoice> invoices = new ConcurrentDictionary<string, Invoice>();

        static string Key(string apiKey, string idMob)
        {
            return apiKey + "\n" + idMob;
        }

        public string OpenSession()
        {
            var key = Guid.NewGuid().ToString("N");
            sessions[key] = true;
            return key;
        }

        /// <summary>
        /// Puts an invoice of the API key's account into the service, with status "0" (not
        /// imported).
        /// </summary>
        public void AddInvoice(string apiKey, string idMob, byte[] pdf)
        {
            invoices[Key(apiKey, idMob)] = new Invoice { Pdf = pdf };
        }

        /// <summary>
        /// Sets the status; status gets back the status the service now holds.
        /// </summary>
        public void setInvoiceStatus(string sessionKey, string apiKey, string idMob, ref string status)
        {
            CheckSession(sessionKey);
            var invoice = Find(apiKey, idMob);
            invoice.Status = status;
            status = invoice.Status;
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
            if (!invoices.TryGetValue(Key(apiKey, idMob), out var invoice) || invoice.Pdf == null)
            {
                msg = "Brak pliku faktury " + idMob;
                return null;
            }
            msg = string.Empty;
            return Convert.ToBase64String(invoice.Pdf);
        }

        static void CheckSession(string sessionKey)
        {
            if (sessionKey == null || !sessions.ContainsKey(sessionKey))
                throw new InvalidOperationException("Nieprawidłowy klucz sesji");
        }

        static Invoice Find(string apiKey, string idMob)
        {
            if (!invoices.TryGetValue(Key(apiKey, idMob), out var invoice))
                throw new InvalidOperationException("Brak faktury " + idMob);
            return invoice;
        }
    }
}
