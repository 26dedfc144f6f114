// The host's stand-in: the context of the dynamic language (date, databases, operator, configuration,
// SQL on the stand-in database) and the parameter values the host keeps, in the stand-in database's
// table WartosciParametrow.
using System;
using System.Collections.Generic;
using System.Globalization;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;

namespace OptimaCore.Example.Host
{
    /// <summary>
    /// Parameter values are kept as text in WartosciParametrow, one row per upper-cased key built
    /// by Context or Filter.
    /// </summary>
    public class HostDynamicLanguageHandler : IDynamicExpressionHandler, IDynamicParameterHandler
    {
        /// <summary>
        /// Dates, times and date-times all use this format, so fractions of a second are lost when
        /// a value is saved.
        /// </summary>
        private const string Format = "yyyy-MM-dd HH:mm:ss";
        private readonly HostDatabase database;
        private readonly ICredentialsContainer credentials;
        private readonly IOptimaApplication application;
        private readonly IOptimaConfiguration configuration;

        public HostDynamicLanguageHandler(HostDatabase database, ICredentialsContainer credentials, IOptimaApplication application, IOptimaConfiguration configuration)
        {
            this.database = database;
            this.credentials = credentials;
            this.application = application;
            this.configuration = configuration;
        }

        public DateTime Today => DateTime.Today;
        public string FullFirmDatabaseName => credentials.CompanyDatabaseName;
        public string FullConfigDatabaseName => credentials.ConfigurationDatabaseName;
        public bool CIV => false;
        public int OperatorId => application.GetOperatorId();
        public string OperatorKod => credentials.OperatorName;
        /// <summary>
        /// Runs the action at once on the calling thread.
        /// </summary>
        public Action<Action> PropertyChangedInvoker => action => action();

        /// <summary>
        /// The lookup upper-cases the name, so it only finds variables keyed in upper case; a null
        /// dictionary or a missing name gives null.
        /// </summary>
        public string GetDynamicVariableValue(string name, IDictionary<string, DynamicVariable> dynamicVariables) =>
            dynamicVariables != null && dynamicVariables.TryGetValue(name.ToUpperInvariant(), out var variable) ? Convert.ToString(variable.Value, CultureInfo.InvariantCulture) : null;

        public string GetConfigVariable(string name) => configuration.GetValueOrDefault<string>(name);

        public object GetSqlQueryResult(string query, bool useConfigDatabase)
        {
            using (var connection = database.OpenConnection())
            {
                return connection.ExecuteScalar(query);
            }
        }

        public Dictionary<object, string> GetDropdownItems(string sqlQuery)
        {
            var items = new Dictionary<object, string>();
            using (var connection = database.OpenConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sqlQuery;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The first column is the key and the second the text, or the first column
                        // again when there is only one; a repeated key keeps the last row's text.
                        items[reader.GetValue(0)] = Convert.ToString(reader.GetValue(reader.FieldCount > 1 ? 1 : 0), CultureInfo.InvariantCulture);
                    }
                }
            }

            return items;
        }

        public ComplexValue LookupValue(DynamicParameterLookupData lookupData, ComplexValue complexValue) => complexValue;

        public void SaveBooleanValue(string area, bool isStandard, bool isSet, int id, string name, bool value) => Save(Context(area, isStandard, isSet, id, name), value ? "1" : "0");
        public void SaveComplexValue(string area, bool isStandard, bool isSet, int id, string name, ComplexValue value) => Save(Context(area, isStandard, isSet, id, name), Complex(value));
        public void SaveDateValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value) => Save(Context(area, isStandard, isSet, id, name), Date(value));
        public void SaveTimeValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value) => Save(Context(area, isStandard, isSet, id, name), Date(value));
        public void SaveDateTimeValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value) => Save(Context(area, isStandard, isSet, id, name), Date(value));
        public void SaveObjectValue(string area, bool isStandard, bool isSet, int id, string name, object value) => Save(Context(area, isStandard, isSet, id, name), Convert.ToString(value, CultureInfo.InvariantCulture));
        public void SaveBooleanFilterValue(string procName, string listName, string filterName, string name, bool value) => Save(Filter(procName, listName, filterName, name), value ? "1" : "0");
        public void SaveComplexFilterValue(string procName, string listName, string filterName, string name, ComplexValue value) => Save(Filter(procName, listName, filterName, name), Complex(value));
        public void SaveDateFilterValue(string procName, string listName, string filterName, string name, DateTime value) => Save(Filter(procName, listName, filterName, name), Date(value));
        public void SaveTimeFilterValue(string procName, string listName, string filterName, string name, DateTime value) => Save(Filter(procName, listName, filterName, name), Date(value));
        public void SaveDateTimeFilterValue(string procName, string listName, string filterName, string name, DateTime value) => Save(Filter(procName, listName, filterName, name), Date(value));
        public void SaveObjectFilterValue(string procName, string listName, string filterName, string name, object value) => Save(Filter(procName, listName, filterName, name), Convert.ToString(value, CultureInfo.InvariantCulture));

        public bool? ReadBooleanValue(string area, bool isStandard, bool isSet, int id, string name) => Boolean(Read(Context(area, isStandard, isSet, id, name)));
        public ComplexValue ReadComplexValue(string area, bool isStandard, bool isSet, int id, string name) => Complex(Read(Context(area, isStandard, isSet, id, name)));
        public DateTime? ReadDateValue(string area, bool isStandard, bool isSet, int id, string name) => Date(Read(Context(area, isStandard, isSet, id, name)));
        public DateTime? ReadTimeValue(string area, bool isStandard, bool isSet, int id, string name) => Date(Read(Context(area, isStandard, isSet, id, name)));
        public DateTime? ReadDateTimeValue(string area, bool isStandard, bool isSet, int id, string name) => Date(Read(Context(area, isStandard, isSet, id, name)));
        public string ReadRawValue(string area, bool isStandard, bool isSet, int id, string name) => Read(Context(area, isStandard, isSet, id, name));
        public bool? ReadBooleanFilterValue(string procName, string listName, string filterName, string name) => Boolean(Read(Filter(procName, listName, filterName, name)));
        public ComplexValue ReadComplexFilterValue(string procName, string listName, string filterName, string name) => Complex(Read(Filter(procName, listName, filterName, name)));
        public DateTime? ReadDateFilterValue(string procName, string listName, string filterName, string name) => Date(Read(Filter(procName, listName, filterName, name)));
        public DateTime? ReadTimeFilterValue(string procName, string listName, string filterName, string name) => Date(Read(Filter(procName, listName, filterName, name)));
        public DateTime? ReadDateTimeFilterValue(string procName, string listName, string filterName, string name) => Date(Read(Filter(procName, listName, filterName, name)));
        public string ReadRawFilterValue(string procName, string listName, string filterName, string name) => Read(Filter(procName, listName, filterName, name));

        /// <summary>
        /// For example, area "Kadry", standard, not a set, id 5 and name "Stawka" give
        /// "KADRY|1|0|5|STAWKA", so keys match regardless of case.
        /// </summary>
        private static string Context(string area, bool isStandard, bool isSet, int id, string name) => $"{area}|{(isStandard ? 1 : 0)}|{(isSet ? 1 : 0)}|{id}|{name}".ToUpperInvariant();
        /// <summary>
        /// For example, "Lista", "Kontrahenci", "Filtr1" and "Nazwa" give
        /// "FILTR|LISTA|KONTRAHENCI|FILTR1|NAZWA".
        /// </summary>
        private static string Filter(string procName, string listName, string filterName, string name) => $"FILTR|{procName}|{listName}|{filterName}|{name}".ToUpperInvariant();
        private static string Date(DateTime value) => value.ToString(Format, CultureInfo.InvariantCulture);
        /// <summary>
        /// Throws when the stored text does not match Format exactly, for example a value saved
        /// through SaveObjectValue.
        /// </summary>
        private static DateTime? Date(string value) => value == null ? (DateTime?)null : DateTime.ParseExact(value, Format, CultureInfo.InvariantCulture);
        /// <summary>
        /// Only "1" reads as true; any other stored text reads as false, and a missing row reads as
        /// null.
        /// </summary>
        private static bool? Boolean(string value) => value == null ? (bool?)null : value == "1";
        /// <summary>
        /// Id 12 and code "ABC" are stored as "12|ABC"; a null code is stored as "12|" and reads
        /// back as an empty code.
        /// </summary>
        private static string Complex(ComplexValue value) => value == null ? null : value.Id + "|" + value.Code;

        private static ComplexValue Complex(string value)
        {
            if (value == null)
            {
                return null;
            }

            // The split stops at the first '|', so codes that contain '|' survive the round trip.
            var parts = value.Split(new[] { '|' }, 2);
            // Stored text without a '|' makes parts[1] throw, and a non-numeric id makes int.Parse
            // throw.
            return new ComplexValue(int.Parse(parts[0], CultureInfo.InvariantCulture), parts[1]);
        }

        private void Save(string key, string value)
        {
            using (var connection = database.OpenConnection())
            {
                // SQLite's INSERT OR REPLACE overwrites an earlier value only when WPa_Klucz
                // carries a unique or primary-key constraint.
                connection.Execute("INSERT OR REPLACE INTO WartosciParametrow (WPa_Klucz, WPa_Wartosc) VALUES (@key, @value)", new { key, value });
            }
        }

        private string Read(string key)
        {
            using (var connection = database.OpenConnection())
            {
                return connection.QueryFirstOrDefault<string>("SELECT WPa_Wartosc FROM WartosciParametrow WHERE WPa_Klucz = @key", new { key });
            }
        }
    }
}
