/*
 * Stands in for the host in tests of the dynamic language, answering both the expression and the
 * parameter interfaces with fixed values, nulls and no-op saves. Only ReadRawValue and
 * GetDropdownItems return data the test sets up, through Registry and DropdownItems. Tests that
 * need two handlers to see the same stored values pass one handler to the second constructor.
 */
using System;
using System.Collections.Generic;
using Optima.Utils;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;

namespace Program.Tests.Library
{
    /// <summary>The host's context for the dynamic language; Registry holds the values kept per parameter name.</summary>
    internal sealed class TestHandler : IDynamicExpressionHandler, IDynamicParameterHandler
    {
        /// <summary>
        /// Has no setter, so after construction only the dictionary's contents change; no Save
        /// method in this class writes to it, so tests fill it directly.
        /// </summary>
        public Dictionary<string, string> Registry { get; } = new Dictionary<string, string>();

        public TestHandler()
        {
        }

        public TestHandler(TestHandler shared)
        {
            // Takes the other handler's dictionary instance rather than a copy, so a value added
            // through either handler is read by both.
            Registry = shared.Registry;
        }

        /// <summary>
        /// A fixed date keeps date-dependent results the same on every run.
        /// </summary>
        public DateTime Today => new DateTime(2024, 3, 1);
        public string FullFirmDatabaseName => "Firma";
        public string FullConfigDatabaseName => "Konfiguracja";
        public bool CIV => false;
        /// <summary>
        /// Fixed operator identity, so anything that depends on the current operator sees the same
        /// id and code each time.
        /// </summary>
        public int OperatorId => 7;
        public string OperatorKod => "ADMIN";
        /// <summary>
        /// Variables, config values and SQL results all resolve to null, so expressions here never
        /// reach a database.
        /// </summary>
        public string GetDynamicVariableValue(string name, IDictionary<string, DynamicVariable> dynamicVariables) => null;
        public string GetConfigVariable(string name) => null;
        public object GetSqlQueryResult(string query, bool useConfigDatabase) => null;

        /// <summary>
        /// Runs the given action at once on the calling thread instead of dispatching it.
        /// </summary>
        public Action<Action> PropertyChangedInvoker => action => action();
        /// <summary>
        /// Every Save method discards its input, so a later Read of the same setting does not
        /// return it.
        /// </summary>
        public void SaveBooleanValue(string area, bool isStandard, bool isSet, int id, string name, bool value) { }
        public void SaveComplexValue(string area, bool isStandard, bool isSet, int id, string name, ComplexValue value) { }
        public void SaveDateValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value) { }
        public void SaveTimeValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value) { }
        public void SaveDateTimeValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value) { }
        public void SaveObjectValue(string area, bool isStandard, bool isSet, int id, string name, object value) { }
        public void SaveBooleanFilterValue(string procName, string listName, string filterName, string name, bool value) { }
        public void SaveComplexFilterValue(string procName, string listName, string filterName, string name, ComplexValue value) { }
        public void SaveDateFilterValue(string procName, string listName, string filterName, string name, DateTime value) { }
        public void SaveTimeFilterValue(string procName, string listName, string filterName, string name, DateTime value) { }
        public void SaveDateTimeFilterValue(string procName, string listName, string filterName, string name, DateTime value) { }
        public void SaveObjectFilterValue(string procName, string listName, string filterName, string name, object value) { }
        public bool? ReadBooleanValue(string area, bool isStandard, bool isSet, int id, string name) => null;
        public ComplexValue ReadComplexValue(string area, bool isStandard, bool isSet, int id, string name) => null;
        public DateTime? ReadDateValue(string area, bool isStandard, bool isSet, int id, string name) => null;
        public DateTime? ReadTimeValue(string area, bool isStandard, bool isSet, int id, string name) => null;
        public DateTime? ReadDateTimeValue(string area, bool isStandard, bool isSet, int id, string name) => null;
        /// <summary>
        /// Only the "Wydruki" area is looked up, by name alone; isStandard, isSet and id are
        /// ignored. With Registry["Kopie"] = "2", ("Wydruki", …, "Kopie") gives "2", while area
        /// "Inne" or an absent name gives null.
        /// </summary>
        public string ReadRawValue(string area, bool isStandard, bool isSet, int id, string name) => area == "Wydruki" && Registry.TryGetValue(name, out var value) ? value : null;
        public bool? ReadBooleanFilterValue(string procName, string listName, string filterName, string name) => null;
        public ComplexValue ReadComplexFilterValue(string procName, string listName, string filterName, string name) => null;
        public DateTime? ReadDateFilterValue(string procName, string listName, string filterName, string name) => null;
        public DateTime? ReadTimeFilterValue(string procName, string listName, string filterName, string name) => null;
        public DateTime? ReadDateTimeFilterValue(string procName, string listName, string filterName, string name) => null;
        public string ReadRawFilterValue(string procName, string listName, string filterName, string name) => null;
        /// <summary>The rows a drop-down's query gives: id, then the text shown.</summary>
        public Dictionary<object, string> DropdownItems { get; } = new Dictionary<object, string>();
        /// <summary>
        /// The SQL text is ignored; every query gets the same dictionary, so tests set the rows in
        /// DropdownItems beforehand.
        /// </summary>
        public Dictionary<object, string> GetDropdownItems(string sqlQuery) => DropdownItems;
        /// <summary>
        /// Returns the incoming value unchanged and ignores the lookup data, so a lookup never
        /// alters what the parameter already holds.
        /// </summary>
        public ComplexValue LookupValue(DynamicParameterLookupData lookupData, ComplexValue complexValue) => complexValue;
    }
}
