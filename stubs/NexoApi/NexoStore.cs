// Stand-in for the local nexo API service (NexoApi.exe): its store and what each endpoint the
// connector calls does with it.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NexoApi
{
    /// <summary>
    /// The service's data, seeded from a JSON file and then kept in memory: companies, users, the
    /// dictionaries GetParam lists, contractors, register entries, invoices, documents and
    /// declarations. Apart from starting a company and signing in, every call needs a signed-in
    /// user in a started company; entries are kept with the company they were posted in.
    /// </summary>
    public class NexoStore
    {
        private readonly JObject store;
        private JObject firma;
        private string user;

        public NexoStore(string seedFile)
        {
            store = JObject.Parse(File.ReadAllText(seedFile));
        }

        private JArray List(string name)
        {
            return (JArray)(store[name] ?? (store[name] = new JArray()));
        }

        private JToken Find(string list, string path, string value)
        {
            return List(list).FirstOrDefault(x => (string)x.SelectToken(path) == value);
        }

        /// <summary>
        /// Keeps the item in the list under the next free ID and with the current company.
        /// </summary>
        private JToken Add(string list, JToken item)
        {
            item["ID"] = List(list).Select(x => (int)x["ID"]).DefaultIfEmpty(0).Max() + 1;
            item["Firma"] = firma["NazwaProgramFK"];
            List(list).Add(item);
            return item;
        }

        private static DateTime Date(string text)
        {
            return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An invoice's date: its issue date, else the operation date the connector sends.
        /// </summary>
        private static DateTime? DataFaktury(JToken faktura)
        {
            return (DateTime?)faktura["DataWystawienia"] ?? (DateTime?)faktura["DataOperacji"];
        }

        /// <summary>
        /// Answers the call name (the first path segment) with arg (the rest of the path), the
        /// query q and the posted body; throws with the message the caller gets when refused.
        /// </summary>
        public JToken Handle(string name, string arg, NameValueCollection q, JToken body)
        {
            switch (name.ToLowerInvariant())
            {
                case "init":
                    store["Sql"] = body;
                    return "ok";
                case "getfirmyall":
                    return new JArray(List("Firmy").Select(f => f["NazwaProgramFK"]));
                case "getproducttypes":
                    return List("ProductTypes");
                case "pobierzuzytkownikow":
                    return new JArray(List("Uzytkownicy").Select(u => new JObject { ["Value"] = u["Value"] }));
                case "uruchomsfere":
                    firma = (JObject)Find("Firmy", "NazwaProgramFK", (string)body["Firma"]) ?? throw new Exception("Brak firmy " + body["Firma"]);
                    user = null;
                    return "ok";
                case "zaloguj":
                    if (!List("Uzytkownicy").Any(u => (string)u["Value"] == (string)body["Login"] && (string)u["Haslo"] == (string)body["Haslo"]))
                        throw new Exception("Nieprawidłowy użytkownik lub hasło");
                    user = (string)body["Login"];
                    return "ok";
                case "wyloguj":
                    user = null;
                    return "ok";
            }
            if (user == null || firma == null)
                throw new Exception("Nie zalogowano do firmy");
            var nazwaFirmy = (string)firma["NazwaProgramFK"];
            switch (name.ToLowerInvariant())
            {
                case "getparam":
                    return arg == "Firma" ? firma : store[arg] ?? throw new Exception("Brak parametru " + arg);
                case "opisksiegowycreate":
                    return Add("Opisy", body);
                case "podmiotcreate":
                    return Add("KontrahenciList", body);
                case "kontrahentexistbynip":
                    var k = Find("KontrahenciList", "NIP", arg);
                    return new JObject { ["Exist"] = k != null, ["ItemId"] = k?["ID"] };
                case "kontrahentexistbypesel":
                    return Find("KontrahenciList", "PESEL", arg) != null;
                case "kontrahentkodexist":
                    return Find("KontrahenciList", "Akronim", arg) != null;
                case "rejestrvatcreate":
                    return new JObject { ["Id"] = (string)Add("Rejestry", body)["ID"] };
                case "getrvatbyid":
                    return Find("Rejestry", "ID", arg) ?? JValue.CreateNull();
                case "getiloscdokbyokres":
                    var okres = Date(q["okres"]);
                    return List("Rejestry").Count(r => (string)r["TypRejestru"] == q["typRejestru"] && (string)r["Firma"] == q["firma"]
                        && ((DateTime?)r["DataWystawienia"])?.ToString("yyyyMM") == okres.ToString("yyyyMM"));
                case "documentexist":
                    return List("Rejestry").Any(r => (string)r["NumerDokumentu"] == q["nrDok"] && (string)r.SelectToken("Kontrahent.NIP") == q["nipKnt"]);
                case "fakturacreate":
                    if (!(body["Kontrahent"] is JObject))
                        throw new Exception("Faktura bez nabywcy");
                    var rok = (DataFaktury(body) ?? DateTime.Today).Year;
                    var numer = List("Faktury").Count(f => (string)f["Firma"] == nazwaFirmy && (DataFaktury(f) ?? DateTime.Today).Year == rok) + 1;
                    body["NumerDokumentu"] = $"FS {numer}/{rok}";
                    var faktura = Add("Faktury", body);
                    return new JObject { ["Id"] = (string)faktura["ID"], ["NumerFvat"] = faktura["NumerDokumentu"] };
                case "fakturasprzexist":
                    return List("Faktury").Any(f => DataFaktury(f)?.Date == Date(q["dataDok"]) && (string)f.SelectToken("Kontrahent.NIP") == q["nip"]
                        && (long)Math.Round((decimal)f["RazemNetto"] * 100M, MidpointRounding.AwayFromZero) == long.Parse(q["nettoRazem"]));
                case "obdcreate":
                    return Add("Dokumenty", body);
                case "getrozrachunki":
                    return new JArray(List("Rozrachunki").Where(r => (string)r["PodmiotID"] == arg));
                case "getrozliczeniabyrozrachunek":
                    return new JArray(List("Rozliczenia").Where(r => (string)r["RozrachunekId"] == arg));
                case "getwydruki":
                    return new JArray(List("Wydruki").Where(w => (string)w["Typ"] == q["type"] && (string)w["WydrukTyp"] == q["wydrukTyp"]));
                case "getkrajesource":
                    return List("Kraje");
                case "gettowaryuslugi":
                    return List("TowaryUslugi");
                case "getmagazyny":
                    return List("Magazyny");
                case "getdefinicjedok":
                    return store["DefinicjeDok"]?[arg] ?? new JArray();
                case "getkadrystat":
                    return store["KadryStat"]?[q["firma"]] ?? new JObject { ["IloscPracownikow"] = 0, ["IloscUmow"] = 0, ["Wlasciciele"] = 0 };
                case "loaddeklaracje":
                    var miesiac = Date(arg).ToString("yyyyMM");
                    return new JArray(List("Deklaracje").Where(d => (string)d["Firma"] == nazwaFirmy && (string)d["Okres"] == miesiac));
                default:
                    throw new Exception("Nieznana metoda " + name);
            }
        }
    }
}
