// Stand-in for the accounting host's COM automation API: the host's data at the program's start,
// read once from HostCom.json beside the program when there is one. It holds the operators with
// their passwords and, for each company, its configuration values and its objects by ProgId; the
// objects are created and saved in a session of the first operator, as the host's users save them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CDNBase;
using CDNKONFIGLib;
using Newtonsoft.Json.Linq;

public static class HostSeed
{
    private static readonly object gate = new object();
    private static bool loaded;

    /// <summary>Seeds the store on the first call; later calls do nothing.</summary>
    public static void Load()
    {
        lock (gate)
        {
            if (loaded)
            {
                return;
            }

            loaded = true;
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HostCom.json");
            if (File.Exists(file))
            {
                Load(JObject.Parse(File.ReadAllText(file)));
            }
        }
    }

    private static void Load(JObject seed)
    {
        var operators = seed["Operators"].ToObject<Dictionary<string, string>>();
        foreach (var op in operators)
        {
            HostStore.Operator(op.Key).Haslo = op.Value;
        }

        foreach (var company in ((JObject)seed["Companies"]).Properties())
        {
            var login = new Login(HostStore.Company(company.Name), HostStore.Operator(operators.Keys.First()));
            var konfig = (IKonfiguracja)login.CreateObject("CDNKonfig.Konfiguracja");
            foreach (var value in company.Value["Configuration"].ToObject<Dictionary<string, string>>())
            {
                konfig.Value[value.Key] = value.Value;
            }

            var session = (AdoSession)login.CreateSession();
            foreach (var table in ((JObject)company.Value["Objects"]).Properties())
            {
                foreach (JObject item in table.Value)
                {
                    var created = session.CreateObject(table.Name, null);
                    foreach (var value in item.Properties())
                    {
                        var property = created.GetType().GetProperty(value.Name);
                        property.SetValue(created, value.Value.ToObject(property.PropertyType));
                    }
                }
            }

            session.Save();
        }
    }
}
