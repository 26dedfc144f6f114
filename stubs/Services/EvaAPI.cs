// Stand-in for the EVA API client (the assistant that checks OCR-read invoices): signs in to the
// EVA service at the given address and downloads a checked invoice, from the in-process store of
// that address (EvaServer).
namespace Meltalix.Business.ExternalApi
{
    using System;

    public class EvaAPI
    {
        readonly EvaServer server;
        bool loggedIn;

        public EvaAPI(string url)
        {
            server = EvaServer.For(new Uri(url));
        }

        public void Login(string user, string password)
        {
            if (!server.Users.TryGetValue(user ?? string.Empty, out var p) || p != password)
                throw new UnauthorizedAccessException("EVA: nieprawidłowy użytkownik lub hasło");
            loggedIn = true;
        }

        public EvaInvoice DownloadInvoiceImmediately(string indeks)
        {
            if (!loggedIn) throw new UnauthorizedAccessException("EVA: brak zalogowania");
            if (!server.Invoices.TryGetValue(indeks ?? string.Empty, out var invoice))
                throw new InvalidOperationException($"EVA: brak faktury {indeks}");
            return invoice;
        }
    }
}
