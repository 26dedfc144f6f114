using Common.Enums;
using Common.Konektor.Interfaces;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.DB.Model;
using NHibernate.Linq;
using System;
using System.Linq;

namespace Common.Konektor.Creators
{
    /// <summary>
    /// Downloads the client's sales invoices of a month from the online service into the
    /// program's database; one already downloaded (same service id) is left as it is. An invoice
    /// the service holds as taken into the accounting program (status "1") comes in as booked,
    /// any other as waiting for the import.
    /// </summary>
    public class FakturyOnlineCreator : FakturaOnlineCreateCore, IFakturaOnlineCreator
    {
        public FakturyOnlineCreator(Kontrahenci klient, ContextApp context, SOAPMeltalix soap) : base(klient, context, soap)
        {
        }

        /// <summary>
        /// True for the creator of corrections.
        /// </summary>
        protected virtual bool Korekty => false;

        public void DownloadInvoices(DateTime okres)
        {
            // Only the year and month of okres count. Any day in a month covers its first through
            // its last day, and AddMonths(1).AddDays(-1) gives that last day whatever the month's
            // length.
            var od = new DateTime(okres.Year, okres.Month, 1);
            // One session key serves the whole download and is passed to every Create.
            var key = soap.GetSessionKey();
            foreach (var i in soap.Service.getInvoices(key, ContextApp.API_KEY, klient.NIP, od, od.AddMonths(1).AddDays(-1), Korekty))
                Create(i, key);
        }

        public void Create(object item, string session_key)
        {
            // The item must be a service invoice; anything else throws InvalidCastException.
            var i = (invoice)item;
            // Duplicates are checked per client and service id, so the same id under another
            // client is still saved.
            if (context.DbSession.Query<FakturyOnline>().Any(q => q.Kontrahenci.ID == klient.ID && q.Id_mob == i.id))
                return;
            var f = new FakturyOnline
            {
                Id_mob = i.id, Kontrahenci = klient, Numer = i.number, DataWystawienia = i.issueDate, DataSprzedazy = i.saleDate,
                Waluta = i.currency, WalutaKurs = i.currencyRate, NazwaKnt = i.buyerName, NIPKnt = i.buyerNip ?? string.Empty,
                UlicaKnt = i.buyerStreet, NrDomuKnt = i.buyerHouseNo, NrLokaluKnt = i.buyerFlatNo, MiejscowoscKnt = i.buyerCity,
                KodPocztowyKnt = i.buyerPostCode, PocztaKnt = i.buyerPost, KntIso = i.buyerCountry,
                FakturyOnlineFlag = i.status == "1" ? FakturyOnlineFlag.ZAKSIEGOWANY : FakturyOnlineFlag.NO_IMPORT,
                TerminPlatnosci = i.paymentDue, MetodaPlatnosci = (MetodaPlatnosciFvatOnline?)i.paymentMethod, MiejsceWystawienia = i.issuePlace,
                Typ = i.type, Notatki = i.notes, Zaplacono = i.paid, Zatwierdzona = i.approved
            };
            SetIdentyfikator(f, i.buyerNipType, i.buyerIsPerson, i.buyerNip);
            foreach (var p in i.items)
                f.PozycjeVatOnline.Add(new PozycjeVatOnline
                {
                    FakturaOnline = f, StawkaVat = Stawka(p.vatRate), WartoscNetto = p.net, WartoscVat = p.vat, WartoscBrutto = p.gross,
                    WartoscNettoWaluta = p.netCurrency, WartoscVatWaluta = p.vatCurrency, WartoscBruttoWaluta = p.grossCurrency,
                    NazwaTowaru = p.name, Ilosc = p.quantity, JednMiary = p.unit, CenaNetto = p.unitNet, CenaZakupuWaluta = p.purchasePriceCurrency, PKWIU = p.pkwiu
                });
            // Each invoice commits in its own transaction. A failure partway keeps the invoices
            // already saved, and a rerun skips them through the check above.
            using (var tx = context.DbSession.BeginTransaction())
            {
                context.DbSession.Save(f);
                tx.Commit();
            }
            // Only newly saved invoices join faktury; skipped duplicates do not.
            faktury.Add(f);
        }

        private static StawkaVatSymbol Stawka(string s)
        {
            switch (s)
            {
                case "23": return StawkaVatSymbol.p23;
                case "8": return StawkaVatSymbol.p8;
                case "5": return StawkaVatSymbol.p5;
                case "0": return StawkaVatSymbol.p0;
                case "zw": return StawkaVatSymbol.ZW;
                case "np": return StawkaVatSymbol.NA;
                // Any other value, including null or an unknown rate, becomes W.
                default: return StawkaVatSymbol.W;
            }
        }
    }
}
