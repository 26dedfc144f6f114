/*
 * Saves and reads dynamic parameter values in two stores. The local context is addressed by area,
 * isStandard, isSet, id and name. List filters are addressed by procName, listName, filterName and
 * name. Each store has a typed save and read per value kind, an object save and a string read. The
 * interface also fills dropdowns from SQL and resolves lookups.
 */
using System;
using System.Collections.Generic;
using Optima.Utils.DynamicLanguage.DynamicParameters;


namespace Optima.Utils.DynamicLanguage.Services
{
    public interface IDynamicParameterHandler
    {
        /// <summary>
        /// Takes the work to run as an Action, so the implementation chooses where and when it
        /// runs.
        /// </summary>
        Action<Action> PropertyChangedInvoker { get; }

        //zapis zmiennej do lokalnego kontekstu

        void SaveBooleanValue(string area, bool isStandard, bool isSet, int id, string name, bool value);

        void SaveComplexValue(string area, bool isStandard, bool isSet, int id, string name, ComplexValue value);

        void SaveDateValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value);

        /// <summary>
        /// Date, time and date-time saves all take a DateTime, so only the method called tells them
        /// apart.
        /// </summary>
        void SaveTimeValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value);

        void SaveDateTimeValue(string area, bool isStandard, bool isSet, int id, string name, DateTime value);

        void SaveObjectValue(string area, bool isStandard, bool isSet, int id, string name, object value);

        //zapis zmiennej do filtrów listy obiektów

        void SaveBooleanFilterValue(string procName, string listName, string filterName, string name, bool value);

        void SaveComplexFilterValue(string procName, string listName, string filterName, string name, ComplexValue value);

        void SaveDateFilterValue(string procName, string listName, string filterName, string name, DateTime value);

        void SaveTimeFilterValue(string procName, string listName, string filterName, string name, DateTime value);

        void SaveDateTimeFilterValue(string procName, string listName, string filterName, string name, DateTime value);

        void SaveObjectFilterValue(string procName, string listName, string filterName, string name, object value);

        //odczyt zmiennej z lokalnego kontekstu

        bool? ReadBooleanValue(string area, bool isStandard, bool isSet, int id, string name);

        ComplexValue ReadComplexValue(string area, bool isStandard, bool isSet, int id, string name);

        DateTime? ReadDateValue(string area, bool isStandard, bool isSet, int id, string name);

        DateTime? ReadTimeValue(string area, bool isStandard, bool isSet, int id, string name);

        DateTime? ReadDateTimeValue(string area, bool isStandard, bool isSet, int id, string name);

        /// <summary>
        /// Returns a string rather than a typed value, the untyped read beside SaveObjectValue.
        /// </summary>
        string ReadRawValue(string area, bool isStandard, bool isSet, int id, string name);

        //odczyt zmiennej z filtrów listy obiektów

        bool? ReadBooleanFilterValue(string procName, string listName, string filterName, string name);

        ComplexValue ReadComplexFilterValue(string procName, string listName, string filterName, string name);

        DateTime? ReadDateFilterValue(string procName, string listName, string filterName, string name);

        DateTime? ReadTimeFilterValue(string procName, string listName, string filterName, string name);

        DateTime? ReadDateTimeFilterValue(string procName, string listName, string filterName, string name);

        string ReadRawFilterValue(string procName, string listName, string filterName, string name);

        /// <summary>
        /// Maps object keys to string texts, built from the given SQL query.
        /// </summary>
        Dictionary<object, string> GetDropdownItems(string sqlQuery);

        /// <summary>
        /// Returns a ComplexValue, the same type SaveComplexValue accepts.
        /// </summary>
        ComplexValue LookupValue(DynamicParameterLookupData lookupData, ComplexValue complexValue);
    }
}
