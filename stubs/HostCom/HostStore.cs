// Stand-in for the accounting host's COM automation API: the host's own store, in memory. It keeps
// the companies and operators that signed in, the objects sessions saved (per company and ProgId,
// found again by "KEY=id") and the configuration values. It starts with the data of HostCom.json
// beside the program (HostSeed), read when the first application object is made.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CDNBase;

public static class HostStore
{
    private static readonly Dictionary<string, CompanyRow> companies = new Dictionary<string, CompanyRow>(StringComparer.OrdinalIgnoreCase);
    private static readonly Dictionary<string, OperatorRow> operators = new Dictionary<string, OperatorRow>(StringComparer.OrdinalIgnoreCase);
    private static readonly Dictionary<string, List<HostObject>> objects = new Dictionary<string, List<HostObject>>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Configuration keys and values, per company ("" for the configuration database).</summary>
    public static readonly ConcurrentDictionary<string, string> Configuration = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public class CompanyRow : IFirma
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string GUID { get; set; }
    }

    public class OperatorRow : IOperatorParam
    {
        public int ID { get; set; }
        public string Akronim { get; set; }
        public string Nazwisko { get; set; }
        public int ZmianyOffLine { get; set; }

        /// <summary>The operator's password; null when the operator has none.</summary>
        public string Haslo { get; set; }
    }

    public static IFirma Company(string name)
    {
        lock (companies)
        {
            if (!companies.TryGetValue(name, out var row))
            {
                row = new CompanyRow { ID = companies.Count + 1, Name = name, GUID = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}" };
                companies[name] = row;
            }

            return row;
        }
    }

    public static OperatorRow Operator(string akronim)
    {
        lock (operators)
        {
            if (!operators.TryGetValue(akronim, out var row))
            {
                row = new OperatorRow { ID = operators.Count + 1, Akronim = akronim, Nazwisko = akronim };
                operators[akronim] = row;
            }

            return row;
        }
    }

    public static IEnumerable<IFirma> Companies()
    {
        lock (companies)
        {
            return companies.Values.ToList();
        }
    }

    private static List<HostObject> Table(IFirma firm, string progId)
    {
        var key = (firm?.Name ?? string.Empty) + "|" + progId;
        lock (objects)
        {
            if (!objects.TryGetValue(key, out var table))
            {
                table = new List<HostObject>();
                objects[key] = table;
            }

            return table;
        }
    }

    public static IEnumerable<HostObject> All(IFirma firm, string progId) => Table(firm, progId).ToList();

    public static void Save(IFirma firm, HostObject hostObject)
    {
        var table = Table(firm, hostObject.ProgId);
        lock (table)
        {
            if (!table.Contains(hostObject))
            {
                hostObject.ID = table.Count == 0 ? 1 : table.Max(o => o.ID) + 1;
                table.Add(hostObject);
                hostObject.OnFirstSave();
            }
        }
    }

    /// <summary>Finds the objects of a filter such as "KNT_KNTID=5", "KNT_KNTID = 5" or "Kon_KonID='5'".</summary>
    public static IEnumerable<HostObject> Find(IFirma firm, string progId, string where)
    {
        var id = IdOf(where);
        return Table(firm, progId).Where(o => o.ID == id).ToList();
    }

    /// <summary>The id a filter such as "KNT_KNTID=5" names.</summary>
    public static int IdOf(string where)
    {
        var match = Regex.Match(where, @"=\s*'?(\d+)'?\s*$");
        if (!match.Success)
        {
            throw new ArgumentException($"Unsupported filter: {where}");
        }

        return int.Parse(match.Groups[1].Value);
    }

    public static void Delete(IFirma firm, string progId, string where)
    {
        var table = Table(firm, progId);
        foreach (var found in Find(firm, progId, where))
        {
            lock (table)
            {
                table.Remove(found);
            }
        }
    }
}
