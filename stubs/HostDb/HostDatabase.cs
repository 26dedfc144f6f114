// Stand-in for the accounting host's SQL Server databases (company and configuration, schema CDN):
// one SQLite file (Mono's Mono.Data.Sqlite over the system libsqlite3) holding only the tables the
// library's jobs read. A new file gets the schema of the embedded scripts Schema/<area>.sql (core
// first). The code's SQL stays as written: the connections given here adapt each command's T-SQL
// to SQLite before it runs (Adapt, with the rule list below).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

public class HostDatabase
{
    private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

    /// <summary>The T-SQL spellings SQLite lacks, rewritten in this order; one rule a line.</summary>
    private static readonly List<Func<string, string>> Rules = new List<Func<string, string>>
    {
        sql => Regex.Replace(sql, @"(?<![\w\].])(\[CDN\]|CDN|\[dbo\]|dbo)\.", "", Options),
        sql => Regex.Replace(sql, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", Options),
        sql => Regex.Replace(sql, @"^\s*IF\s+(.*?)\s+SELECT\s+(\S+)\s+ELSE\s+SELECT\s+(\S+)\s*$", "SELECT CASE WHEN $1 THEN $2 ELSE $3 END", Options | RegexOptions.Singleline),
        IfExistsAsCase,
        sql => Regex.Replace(sql, @"\bEXEC(UTE)?\s+KontrolaFakturKSeF\s+(@\w+)", "SELECT Status, NrKSeF FROM KontrolaFakturKSeF WHERE TrNId = $2", Options),
        sql => Regex.Replace(sql, @"\bTOP\s+100\s+PERCENT\s*", "", Options),
        MoveTopToLimit,
        ConvertToCast,
        DateAddToModifier,
        AliasAssignmentsAsAs,
        DatePartsAsStrftime,
        sql => Regex.Replace(sql, @"\bSUBSTRING\s*\(", "substr(", Options),
        sql => Regex.Replace(sql, @"\bvarbinary\s*\(\s*max\s*\)", "BLOB", Options),
        sql => Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", Options),
        sql => Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now', 'localtime')", Options),
        sql => Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", Options),
        sql => Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", Options),
        sql => Regex.Replace(sql, @"(?<![\w'])N'", "'", Options),
        sql => Regex.Replace(sql, @"\bISNUMERIC\s*\(\s*([\w.\[\]]+)\s*\)", "(trim($1) GLOB '*[0-9]*' AND trim($1) NOT GLOB '*[^0-9.+-]*')", Options),
        sql => Regex.Replace(sql, @"(?<=')\s*\+\s*(?=IFNULL\s*\(|')|(?<=\)|')\s*\+\s*(?=')", " || ", Options),
        // SQL Server binds an ON clause's columns to the tables joined before it, SQLite to all of the FROM: the bank event beside BRK_PDokID is z's.
        sql => Regex.IsMatch(sql, @"\bBnkZdarzenia\s+z\b", Options) ? Regex.Replace(sql, @"(?<![\w.])(BRK_PDokID\s*=\s*)BZd_BZdID\b", "$1z.BZd_BZdID", Options) : sql,
        sql => Regex.Replace(sql, @"\bLEFT\s*\(([^(),]*),", "substr($1, 1,", Options),
        sql => Regex.Replace(sql, @"(@\w+)\s*\+\s*'", "$1 || '", Options),
        sql => Regex.Replace(sql, @"'\s*\+\s*(@\w+)", "' || $1", Options),
        sql => Regex.Replace(sql, @"\bDeklNumer\s*\(\s*(@\w+)\s*\)", "(SELECT printf('%d/%02d/%d/%d', DkN_TypDeklar, DkN_RokMiesiac % 100, DkN_RokMiesiac / 100, DkN_Numer) FROM DeklNag WHERE DkN_DkNID = $1)", Options),
        sql => Regex.Replace(sql, @"^\s*EXEC(UTE)?\s+([\w\[\]]+)\s*(.*)$", "INSERT INTO $2 VALUES ($3\n)", Options | RegexOptions.Singleline),
    };

    private readonly string path;

    public HostDatabase(string path)
    {
        this.path = Path.GetFullPath(path);
        var scripts = Scripts();
        var version = scripts.Aggregate(17, (hash, script) => unchecked(hash * 31 + StableHash(script)));
        if (File.Exists(this.path) && Convert.ToInt32(Scalar("PRAGMA user_version")) != version)
        {
            // A file made with other scripts is made anew: its rows come from the samples anyway.
            File.Delete(this.path);
        }

        if (!File.Exists(this.path))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.path));
            foreach (var script in scripts.Append("PRAGMA user_version = " + version))
            {
                Scalar(script);
            }
        }
    }

    public string FilePath => path;

    /// <summary>An open connection whose commands adapt the T-SQL given them.</summary>
    public DbConnection OpenConnection()
    {
        var connection = new HostDbConnection(new SqliteConnection("Data Source=" + path + ";Version=3"));
        connection.Open();
        return connection;
    }

    /// <summary>Adds a row to a table, its values as parameters; gives the new row's rowid.</summary>
    public long Insert(string table, IDictionary<string, object> row)
    {
        using (var connection = OpenConnection())
        using (var command = connection.CreateCommand())
        {
            var names = row.Keys.ToList();
            command.CommandText = $"INSERT INTO {table} ({string.Join(", ", names)}) VALUES ({string.Join(", ", names.Select((n, i) => "@p" + i))}); SELECT last_insert_rowid();";
            for (var i = 0; i < names.Count; i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = row[names[i]] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }

            return Convert.ToInt64(command.ExecuteScalar());
        }
    }

    /// <summary>Runs SQL as given (T-SQL adapted), values as parameters @p0, @p1, ...</summary>
    public int Execute(string sql, params object[] values)
    {
        using (var connection = OpenConnection())
        using (var command = connection.CreateCommand())
        {
            command.CommandText = sql;
            for (var i = 0; i < values.Length; i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }

            return command.ExecuteNonQuery();
        }
    }

    public static string Adapt(string sql) => sql == null ? null : Rules.Aggregate(sql, (text, rule) => rule(text));

    /// <summary>The schema scripts, core first.</summary>
    private static List<string> Scripts()
    {
        var assembly = typeof(HostDatabase).Assembly;
        return assembly.GetManifestResourceNames().Where(n => n.StartsWith("HostDb.Schema.", StringComparison.Ordinal) && n.EndsWith(".sql", StringComparison.Ordinal))
            .OrderBy(n => n == "HostDb.Schema.core.sql" ? 0 : 1).ThenBy(n => n, StringComparer.Ordinal)
            .Select(n => new StreamReader(assembly.GetManifestResourceStream(n), Encoding.UTF8).ReadToEnd()).ToList();
    }

    private static int StableHash(string text) => text.Aggregate(0, (hash, c) => unchecked(hash * 31 + c));

    /// <summary>Runs SQLite's own SQL on the file, as given.</summary>
    private object Scalar(string sql)
    {
        using (var connection = new SqliteConnection("Data Source=" + path + ";Version=3"))
        using (var command = connection.CreateCommand())
        {
            connection.Open();
            command.CommandText = sql;
            return command.ExecuteScalar();
        }
    }

    /// <summary>
    /// "IF [NOT] EXISTS (q) SELECT a [ELSE SELECT b]" as "SELECT CASE WHEN [NOT] EXISTS (q) THEN (a) ELSE (b) END";
    /// "IF [NOT] EXISTS (q) INSERT INTO t (c) VALUES (v)" as "INSERT INTO t (c) SELECT v WHERE [NOT] EXISTS (q)".
    /// </summary>
    private static string IfExistsAsCase(string sql)
    {
        var match = Regex.Match(sql, @"\bIF\s+((NOT\s+)?EXISTS\s*\()", Options);
        if (!match.Success)
        {
            return sql;
        }

        var close = EndOfScope(sql, match.Index + match.Length);
        var condition = sql.Substring(match.Groups[1].Index, close + 1 - match.Groups[1].Index);
        var rest = sql.Substring(close + 1);
        var insert = Regex.Match(rest, @"^\s*INSERT\s+INTO\s+[\w.\[\]]+\s*\(", Options);
        if (insert.Success)
        {
            var columnsEnd = EndOfScope(rest, insert.Length);
            var values = Regex.Match(rest.Substring(columnsEnd + 1), @"^\s*VALUES\s*\(", Options);
            var valuesStart = columnsEnd + 1 + values.Length;
            var valuesEnd = EndOfScope(rest, valuesStart);
            return sql.Substring(0, match.Index) + rest.Substring(0, columnsEnd + 1) + " SELECT " + rest.Substring(valuesStart, valuesEnd - valuesStart)
                + " WHERE " + condition + rest.Substring(valuesEnd + 1);
        }

        var branches = Regex.Match(rest, @"^\s*(?<then>SELECT\b.*?)\s*;?\s*(\bELSE\s+(?<else>SELECT\b.*?)\s*;?\s*)?$", Options | RegexOptions.Singleline);
        var otherwise = branches.Groups["else"].Success ? branches.Groups["else"].Value : "SELECT NULL";
        return sql.Substring(0, match.Index) + $"SELECT CASE WHEN {condition} THEN ({branches.Groups["then"].Value}) ELSE ({otherwise}) END";
    }

    /// <summary>"SELECT TOP n ..." (n a number, a parameter or either in brackets) as "SELECT ... LIMIT n" at the end of its query.</summary>
    private static string MoveTopToLimit(string sql)
    {
        var match = Regex.Match(sql, @"\bSELECT\s+(DISTINCT\s+)?TOP\s*(\(\s*([\w@]+)\s*\)|([\w@]+))\s*", Options);
        while (match.Success)
        {
            var end = EndOfScope(sql, match.Index + match.Length);
            var limit = match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Value;
            sql = sql.Substring(0, end).TrimEnd() + " LIMIT " + limit + sql.Substring(end);
            sql = sql.Substring(0, match.Index) + "SELECT " + match.Groups[1].Value + sql.Substring(match.Index + match.Length);
            match = Regex.Match(sql, @"\bSELECT\s+(DISTINCT\s+)?TOP\s*(\(\s*([\w@]+)\s*\)|([\w@]+))\s*", Options);
        }

        return sql;
    }

    /// <summary>"CONVERT(type, value[, style])" as "CAST(value AS type)"; dates as SQLite's date()/datetime().</summary>
    private static string ConvertToCast(string sql)
    {
        var match = Regex.Match(sql, @"\bCONVERT\s*\(", Options);
        while (match.Success)
        {
            var open = match.Index + match.Length;
            var close = EndOfScope(sql, open);
            var parts = SplitTopLevel(sql.Substring(open, close - open));
            var type = parts[0].Trim();
            var value = parts.Count > 1 ? parts[1].Trim() : "NULL";
            var lower = type.ToLowerInvariant();
            var replacement = lower == "date" ? $"date({value})"
                : lower.StartsWith("datetime") || lower == "smalldatetime" ? $"datetime({value})"
                : $"CAST({value} AS {type})";
            sql = sql.Substring(0, match.Index) + replacement + sql.Substring(close + 1);
            match = Regex.Match(sql, @"\bCONVERT\s*\(", Options);
        }

        return sql;
    }

    /// <summary>"DATEADD(unit, n, date)" as SQLite's "datetime(date, (n) || ' unit')"; the date 0 is 1900-01-01.</summary>
    private static string DateAddToModifier(string sql)
    {
        var match = Regex.Match(sql, @"\bDATEADD\s*\(", Options);
        while (match.Success)
        {
            var open = match.Index + match.Length;
            var close = EndOfScope(sql, open);
            var parts = SplitTopLevel(sql.Substring(open, close - open)).Select(p => p.Trim()).ToList();
            var date = parts[2] == "0" ? "'1900-01-01'" : parts[2];
            sql = sql.Substring(0, match.Index) + $"datetime({date}, ({parts[1]}) || ' {parts[0].ToLowerInvariant().TrimEnd('s')}')" + sql.Substring(close + 1);
            match = Regex.Match(sql, @"\bDATEADD\s*\(", Options);
        }

        return sql;
    }

    /// <summary>The select-list items "Alias = expression" as "expression AS Alias".</summary>
    private static string AliasAssignmentsAsAs(string sql)
    {
        foreach (Match select in Regex.Matches(sql, @"\bSELECT\s+", Options).Cast<Match>().Reverse())
        {
            var start = select.Index + select.Length;
            var end = EndOfScope(sql, start);
            var from = start;
            for (var depth = 0; from < end && (depth > 0 || !IsWordAt(sql, from, "FROM")); from++)
            {
                depth += sql[from] == '(' ? 1 : sql[from] == ')' ? -1 : 0;
                from = sql[from] != '\'' ? from : sql.IndexOf('\'', from + 1) is var quote && quote >= 0 ? quote : end;
            }

            var list = sql.Substring(start, from - start);
            var items = SplitTopLevel(list).Select(item => Regex.Replace(item, @"^(\s*)(\w+)\s*=(?!=)\s*(.*?)(\s*)$", "$1$3 AS $2$4", RegexOptions.Singleline));
            sql = sql.Substring(0, start) + string.Join(",", items) + sql.Substring(start + list.Length);
        }

        return sql;
    }

    /// <summary>"YEAR(x)", "MONTH(x)", "DAY(x)" as SQLite's strftime of x, as a number.</summary>
    private static string DatePartsAsStrftime(string sql)
    {
        var match = Regex.Match(sql, @"\b(YEAR|MONTH|DAY)\s*\(", Options);
        while (match.Success)
        {
            var open = match.Index + match.Length;
            var close = EndOfScope(sql, open);
            var format = match.Groups[1].Value.ToUpperInvariant() == "YEAR" ? "%Y" : match.Groups[1].Value.ToUpperInvariant() == "MONTH" ? "%m" : "%d";
            sql = sql.Substring(0, match.Index) + $"CAST(strftime('{format}', {sql.Substring(open, close - open)}) AS INTEGER)" + sql.Substring(close + 1);
            match = Regex.Match(sql, @"\b(YEAR|MONTH|DAY)\s*\(", Options);
        }

        return sql;
    }

    private static bool IsWordAt(string sql, int index, string word) =>
        string.Compare(sql, index, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
        && (index == 0 || !char.IsLetterOrDigit(sql[index - 1])) && (index + word.Length >= sql.Length || !char.IsLetterOrDigit(sql[index + word.Length]));

    /// <summary>The index of the ")" that closes the scope the given index stands in (or of the end / ";").</summary>
    private static int EndOfScope(string sql, int start)
    {
        var depth = 0;
        for (var i = start; i < sql.Length; i++)
        {
            switch (sql[i])
            {
                case '\'':
                    i = sql.IndexOf('\'', i + 1);
                    if (i < 0)
                    {
                        return sql.Length;
                    }
                    break;
                case '(':
                    depth++;
                    break;
                case ')':
                    if (depth-- == 0)
                    {
                        return i;
                    }
                    break;
                case ';':
                    if (depth == 0)
                    {
                        return i;
                    }
                    break;
            }
        }

        return sql.Length;
    }

    private static List<string> SplitTopLevel(string text)
    {
        var parts = new List<string>();
        var depth = 0;
        var start = 0;
        for (var i = 0; i < text.Length; i++)
        {
            var c = text[i];
            if (c == '\'')
            {
                i = Math.Max(i, text.IndexOf('\'', i + 1));
            }
            else if (c == '(')
            {
                depth++;
            }
            else if (c == ')')
            {
                depth--;
            }
            else if (c == ',' && depth == 0)
            {
                parts.Add(text.Substring(start, i - start));
                start = i + 1;
            }
        }

        parts.Add(text.Substring(start));
        return parts;
    }
}
