using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.DB.Model;

namespace Common.Konektor.Creators
{
    /// <summary>
    /// Downloads the client's corrections of a month from the online service, as
    /// FakturyOnlineCreator does its invoices.
    /// </summary>
    public class FakturyKorektyOnlineCreator : FakturyOnlineCreator
    {
        public FakturyKorektyOnlineCreator(Kontrahenci klient, ContextApp context, SOAPMeltalix soap) : base(klient, context, soap)
        {
        }

        protected override bool Korekty => true;
    }
}
