// Stand-in for the SQL Server databases of InsERT nexo that the in-process SDK (stubs/InsERT) works
// on: one company database each, in memory. It keeps the operators who may sign in, the company's
// own data, the tables of saved objects (a save gives a new object its id) and a SQLite file
// (Mono.Data.Sqlite) holding the payroll tables that the connector's own SQL reads. On first use
// the store is seeded with the databases InsERT.json beside the program describes, when there is one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InsERT.Moria.ModelDanych;
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class BazaNexo
{
    private static readonly Dictionary<string, BazaNexo> bazy = new Dictionary<string, BazaNexo>(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<Type, List<object>> tabele = new Dictionary<Type, List<object>>();

    /// <summary>The tables and columns the payroll statistics read.</summary>
    private const string SchematSql =
        "CREATE TABLE RozliczeniaWlascicielskie (Id INTEGER PRIMARY KEY, MiesiacNaliczenia TEXT);" +
        "CREATE TABLE DefinicjeListPlac (Id INTEGER PRIMARY KEY, TypUmowy TINYINT);" +
        "CREATE TABLE ListyWynagrodzen (Id INTEGER PRIMARY KEY, Definicja_Id INTEGER, Miesiac TEXT);" +
        "CREATE TABLE Wynagrodzenia (Id INTEGER PRIMARY KEY, ListaWynagrodzen_Id INTEGER);";

    public string Serwer { get; }
    public string Nazwa { get; }
    public string PlikSql { get; }
    /// <summary>Operators allowed to sign in: symbol and password.</summary>
    public Dictionary<string, string> Operatorzy { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>The company this database keeps the books of.</summary>
    public Podmiot DaneFirmy { get; } = new Podmiot { Firma = new DaneFirmy() };

    private BazaNexo(string serwer, string nazwa)
    {
        Serwer = serwer;
        Nazwa = nazwa;
        PlikSql = Path.Combine(Path.GetTempPath(), "nexo-" + Guid.NewGuid().ToString("N") + ".db");
        using (var connection = new SqliteConnection("Data Source=" + PlikSql + ";Version=3"))
        using (var command = connection.CreateCommand())
        {
            connection.Open();
            command.CommandText = SchematSql;
            command.ExecuteNonQuery();
        }

        // The dictionaries every new database holds.
        Dodaj(new TypAdresu { Nazwa = TypAdresu.Glowny });
        Dodaj(new RodzajKontaktu { Nazwa = RodzajKontaktu.Email });
        Dodaj(new RodzajKontaktu { Nazwa = RodzajKontaktu.Telefon });
        Dodaj(new StatusDokumentu { Nazwa = StatusDokumentu.WydanoWykonano });
    }

    /// <summary>
    /// The databases of InsERT.json: each names its server and database, its operators, the
    /// company's data and the rows of its tables under the names of their types; a register's
    /// transaction is given by its symbol.
    /// </summary>
    static BazaNexo()
    {
        var plik = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InsERT.json");
        if (!File.Exists(plik))
        {
            return;
        }

        foreach (var b in JArray.Parse(File.ReadAllText(plik)))
        {
            var baza = Utworz((string)b["Serwer"], (string)b["Nazwa"]);
            JsonConvert.PopulateObject(b["Operatorzy"].ToString(), baza.Operatorzy);
            JsonConvert.PopulateObject(b["DaneFirmy"].ToString(), baza.DaneFirmy);
            foreach (JProperty tabela in b["Tabele"])
            {
                var typ = typeof(Podmiot).Assembly.GetType(typeof(Podmiot).Namespace + "." + tabela.Name, true);
                foreach (var wiersz in tabela.Value)
                {
                    baza.Dodaj(wiersz.ToObject(typ));
                }
            }

            foreach (var rejestr in baza.Tabela<RejestrVAT>())
            {
                rejestr.Transakcja = baza.Tabela<TransakcjaVAT>().FirstOrDefault(t => t.Symbol == rejestr.Transakcja?.Symbol);
            }
        }
    }

    /// <summary>A new, empty company database on the server (one of the same name is replaced).</summary>
    public static BazaNexo Utworz(string serwer, string nazwa)
    {
        lock (bazy)
        {
            return bazy[serwer + "|" + nazwa] = new BazaNexo(serwer, nazwa);
        }
    }

    public static BazaNexo Otworz(string serwer, string nazwa)
    {
        lock (bazy)
        {
            return bazy.TryGetValue(serwer + "|" + nazwa, out var baza) ? baza : null;
        }
    }

    /// <summary>Names of the company databases on the server.</summary>
    public static List<string> Bazy(string serwer)
    {
        lock (bazy)
        {
            return bazy.Values.Where(b => string.Equals(b.Serwer, serwer, StringComparison.OrdinalIgnoreCase)).Select(b => b.Nazwa).ToList();
        }
    }

    public IEnumerable<T> Tabela<T>()
    {
        lock (tabele)
        {
            return tabele.TryGetValue(typeof(T), out var rows) ? rows.Cast<T>().ToList() : new List<T>();
        }
    }

    /// <summary>
    /// Stores the object; a new one gets the next id (a new Guid where ids are Guids). An entry of
    /// a fixed dictionary keeps its id, the SDK's value of it, 0 among them.
    /// </summary>
    public void Dodaj(object encja)
    {
        lock (tabele)
        {
            if (!tabele.TryGetValue(encja.GetType(), out var rows))
            {
                tabele[encja.GetType()] = rows = new List<object>();
            }

            var id = encja.GetType().GetProperty("Id");
            if (id?.PropertyType == typeof(int) && (int)id.GetValue(encja) == 0 && !(encja is PozycjaSlownika))
            {
                id.SetValue(encja, rows.Count == 0 ? 1 : rows.Max(r => (int)id.GetValue(r)) + 1);
            }
            else if (id?.PropertyType == typeof(Guid) && (Guid)id.GetValue(encja) == Guid.Empty)
            {
                id.SetValue(encja, Guid.NewGuid());
            }

            if (!rows.Contains(encja))
            {
                rows.Add(encja);
            }
        }
    }
}
