// Stand-in for the exchange-rate REST client's answer: the rate of a currency published for a day.
namespace Common.ApiServices.Results
{
    using System;

    public class KursWalutyResult
    {
        public string Waluta { get; set; } = string.Empty;
        public DateTime Data { get; set; }
        public decimal Kurs { get; set; }
    }
}
