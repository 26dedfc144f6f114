// Stand-in for the EVA service: its accounts and the invoices it has checked, by document index;
// one store per address, shared like the server by every client.
namespace Meltalix.Business.ExternalApi
{
    using System;
    using System.Collections.Concurrent;

    public class EvaServer
    {
        static readonly ConcurrentDictionary<string, EvaServer> servers = new ConcurrentDictionary<string, EvaServer>();

        public static EvaServer For(Uri url)
        {
            return servers.GetOrAdd(url.AbsoluteUri, u => new EvaServer());
        }

        public ConcurrentDictionary<string, string> Users { get; } = new ConcurrentDictionary<string, string>();
        public ConcurrentDictionary<string, EvaInvoice> Invoices { get; } = new ConcurrentDictionary<string, EvaInvoice>();
    }
}
