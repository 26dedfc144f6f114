// Stand-in for the central bank's exchange-rate REST client: a currency's rate for a day is the
// last rate of that currency published on or before the day, in the in-process table of the
// service address the setting NbpApiUrl gives.
namespace Common.ApiServices
{
    using Common.ApiServices.Results;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;

    public class NBPRestApi
    {
        /// <summary>
        /// The rates each service address publishes.
        /// </summary>
        public static readonly Dictionary<string, List<KursWalutyResult>> Tabele = new Dictionary<string, List<KursWalutyResult>>();

        readonly List<KursWalutyResult> tabela;

        public NBPRestApi()
        {
            var url = ConfigurationManager.AppSettings["NbpApiUrl"] ?? "http://localhost:5124";
            lock (Tabele)
                if (!Tabele.TryGetValue(url, out tabela))
                    Tabele[url] = tabela = new List<KursWalutyResult>();
        }

        public KursWalutyResult GetKursFromDate(string waluta, DateTime data)
        {
            lock (Tabele)
                return tabela.Where(k => k.Waluta == waluta.ToUpper() && k.Data <= data.Date).OrderByDescending(k => k.Data).FirstOrDefault()
                    ?? throw new InvalidOperationException($"Brak kursu {waluta} z dnia {data:yyyy-MM-dd}");
        }
    }
}
