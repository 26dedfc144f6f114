// Stand-in for the company-register (GUS BIR) client: searches by NIP in its own in-process
// register, which entities are registered into.
namespace BIRService
{
    using System.Collections.Concurrent;
    using BIRService.Models;

    public class BirClient
    {
        static readonly ConcurrentDictionary<string, DanePodmiotu> register = new ConcurrentDictionary<string, DanePodmiotu>();

        public void Zarejestruj(DanePodmiotu podmiot)
        {
            register[Normalize(podmiot.Nip)] = podmiot;
        }

        /// <summary>
        /// The entity with the NIP (dashes and spaces ignored), or null when none is registered.
        /// </summary>
        public DanePodmiotu DanePodmiotu(string nip)
        {
            return register.TryGetValue(Normalize(nip), out var p) ? p : null;
        }

        static string Normalize(string nip)
        {
            return (nip ?? string.Empty).Replace("-", "").Replace(" ", "");
        }
    }
}
