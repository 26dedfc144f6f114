// Stand-in for the remote declaration calculation service the host hands the library in
// (IDeclarationsApiService): it computes a PIT-11 (declaration type 5) from the input the library's
// builder sends: each income section's revenue, costs, income and tax advance, their totals, the
// social and health contributions and the exempt revenue by its kind. Other declaration types it does not calculate (empty answer).
using System.Linq;
using Newtonsoft.Json.Linq;

public class DeclarationsCalculationServer
{
    private static readonly string[] Amounts = { "Przychod", "Koszty", "Dochod", "Podatek" };

    public string Calculate(int declarationType, int declarationVersion, string inputData)
    {
        var data = JObject.Parse(inputData).SelectToken("DeclarationData.Pit11TaxReturnInputData") as JObject;
        if (declarationType != 5 || data == null)
        {
            return string.Empty;
        }

        var income = data["TaxpayerIncome"] as JObject ?? new JObject();
        var sections = income.Properties().Where(p => p.Value is JObject section && Amounts.Any(a => section[a] != null))
            .ToDictionary(p => p.Name, p => Amounts.ToDictionary(a => a, a => (decimal?)p.Value[a] ?? 0m));
        var answer = new JObject
        {
            ["Deklaracja"] = "PIT-11",
            ["Wersja"] = declarationVersion,
            ["NIP"] = data.SelectToken("DeclarationDataHeader.TaxIdentificationNumber"),
            ["Dochody"] = JObject.FromObject(sections.Where(s => s.Value.Values.Any(v => v != 0m)).ToDictionary(s => s.Key, s => s.Value)),
            ["Razem"] = JObject.FromObject(Amounts.ToDictionary(a => a, a => sections.Values.Sum(s => s[a]))),
            ["SkladkiSpoleczne"] = Numbers(income["Skladki"]).Sum(v => (decimal)v),
            ["SkladkiZdrowotne"] = (decimal?)income.SelectToken("Przychody_zwolnione.Skladki_zdrowotne") ?? 0m,
            ["PrzychodyZwolnione"] = new JObject(Numbers(income["Przychody_zwolnione"])
                .Where(v => (decimal)v != 0m && v.Path.EndsWith("Skladki_zdrowotne") == false && v.Path.EndsWith("PIT_11_PITR") == false)
                .Select(v => new JProperty(v.Path.Substring(v.Path.IndexOf("Przychody_zwolnione.") + 20), v))),
        };
        return answer.ToString(Newtonsoft.Json.Formatting.None);
    }

    private static JValue[] Numbers(JToken token) => token?.SelectTokens("..*").OfType<JValue>()
        .Where(v => v.Type == JTokenType.Integer || v.Type == JTokenType.Float).ToArray() ?? new JValue[0];
}
