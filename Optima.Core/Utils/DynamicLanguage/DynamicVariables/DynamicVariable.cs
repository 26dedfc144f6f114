using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CollectionHelpers;
using ObjectHelpers;

namespace Optima.Utils.DynamicLanguage.DynamicVariables
{
    /// <summary>
    /// Zmienna dynamiczna. 
    /// <para>Zmienna posiada nazwe, typ (liczba,data,tekst,boolean,zlozony) i aktualna wartosc oraz zakres widocznosci.
    /// Wartosc moze byc dostarczana przez funkcje odswiezajaca ja przy odczycie.</para>
    /// </summary>
    public class DynamicVariable: ICloneable, IDisposable
    {
        #region VariableField enum
        private enum VariableField
        {
            Value,
            DateTime,
            Boolean,
            ComplexId,
            ComplexCode
        }
        #endregion

        #region Fields
        private string _upperName;
        private string _orgName;
        private DynamicVariableValueType _valueType;
        private object _value;
        private DateTime _dateTimeValue;
        private bool _booleanValue;
        private int _complexId;
        private string _complexCode;
        private DynamicVariableValueRange _range;
        private readonly Dictionary<VariableField, bool> _refreshFlags;
        private Func<string, object> _valueProvider;
        #endregion

        #region Static
        private static readonly string ComplexSeparator;

        static DynamicVariable()
        {
            ComplexSeparator = "|";
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Konstruktor domyslny.
        /// </summary>
        public DynamicVariable()
        {
            _dateTimeValue = DateTime.MinValue;
            _refreshFlags = new Dictionary<VariableField, bool>()
            {
                {VariableField.Value,false},
                {VariableField.Boolean,false},
                {VariableField.ComplexCode,false},
                {VariableField.ComplexId,false},
                {VariableField.DateTime,false},
            };
        }
        /// <summary>
        /// Konstruktor z wymuszeniem kodowania typu, wartosci i zakresu.
        /// Przyklady wywolania:
        /// <code>
        ///  new DynamicVariable("RODZAJ_FAKTURY",123,DynamicVariableValueType.Complex,DynamicVariableValueRange.GlobalDedicated));
        /// </code>
        /// </summary>
        /// <param name="name">Nazwa zmiennej widoczna w przepisie.</param>
        /// <param name="value">Wartosc zmiennej. Typ powinien odpowiadac typowi zmiennej <paramref name="valueType"/>.
        /// Wartoscia null mozna zdefiniowac pusta wartosc zmiennej do uzytku w sposob zalezny od konkretnego przepisu.</param>
        /// <param name="valueType">Typ wartosci.</param>
        /// <param name="range">Rodzaj zakresu widocznosci zmiennej.</param>
        public DynamicVariable([Localizable(false)] string name, object value, DynamicVariableValueType valueType, DynamicVariableValueRange range)
        {
            _dateTimeValue = DateTime.MinValue;
            _refreshFlags = new Dictionary<VariableField, bool>()
            {
                {VariableField.Value,false},
                {VariableField.Boolean,false},
                {VariableField.ComplexCode,false},
                {VariableField.ComplexId,false},
                {VariableField.DateTime,false},
            };

            _orgName = name;
            // name must not be null; Name and the lookup form are upper-case while OrgName keeps
            // the given spelling.
            _upperName = name.ToUpper();
            _valueType = valueType;
            // SetValue depends on _valueType, so the type must be assigned before it.
            SetValue(value, false);
            _range = range;
        }
        /// <summary>
        /// Konstruktor z podanym typem i podstawieniem zakresu dedykowanego.
        /// Przyklady wywolania:
        /// <code>
        ///  new DynamicVariable("MYSLNIK","-",DynamicVariableValueType.Text);
        /// </code>
        /// </summary>
        /// <param name="name">Nazwa zmiennej widoczna w przepisie.</param>
        /// <param name="value">Wartosc zmiennej. Typ powinien odpowiadac typowi zmiennej <paramref name="valueType"/>.
        /// </param>
        /// <param name="valueType">Typ wartosci.</param>
        public DynamicVariable([Localizable(false)] string name, object value, DynamicVariableValueType valueType)
        {
            _dateTimeValue = DateTime.MinValue;
            _refreshFlags = new Dictionary<VariableField, bool>()
            {
                {VariableField.Value,false},
                {VariableField.Boolean,false},
                {VariableField.ComplexCode,false},
                {VariableField.ComplexId,false},
                {VariableField.DateTime,false},
            };

            _orgName = name;
            _upperName = name.ToUpper();
            _valueType = valueType;
            SetValue(value, false);
            _range = DynamicVariableValueRange.LocalDedicated;
        }
        /// <summary>
        /// Konstruktor z funkcja dostarczajaca wartosc, wymuszeniem kodowania typu i zakresu.
        /// Przyklady wywolania:
        /// <code>
        ///  new DynamicVariable("BIEZACA_DATA",delegate(string name)
        ///     {
        ///         return DateTime.Now;
        ///     }, DynamicVariableValueType.Date, DynamicVariableValueRange.Global));
        /// </code>
        /// </summary>
        /// <param name="name">Nazwa zmiennej widoczna w przepisie.</param>
        /// <param name="value">Funkcja dostarczajaca wartosc zmiennej na podstawie jej nazwy. Zwracany typ powinien
        /// odpowiadac typowi zmiennej <paramref name="valueType"/>.</param>
        /// <param name="valueType">Typ wartosci.</param>
        /// <param name="range">Rodzaj zakresu widocznosci zmiennej.</param>
        public DynamicVariable([Localizable(false)] string name, Func<string, object> value, DynamicVariableValueType valueType, DynamicVariableValueRange range)
            : this(name, (object)null, valueType, range)
        {
            _valueProvider = value;
            // With a non-null provider every field starts pending, so the first read of any
            // property calls the provider.
            EnumerableExtensions.ForEach<VariableField>(AllFields(), t => _refreshFlags[t] = value != null);
        }
        #endregion

        //--- wartosci ---
        #region Properties
        /// <summary>
        /// Nazwa zmiennej w oryginalnej postaci.
        /// </summary>
        public string OrgName { get { return _orgName; } }
        /// <summary>
        /// Nazwa zmiennej widoczna w przepisie.
        /// </summary>
        public string Name
        {
            get { return _upperName; }
            set
            {
                _orgName = value;
                _upperName = value.ToUpper();
            }
        }
        /// <summary>
        /// Kod typu wartosci.
        /// <para>Zobacz takze <see cref="DynamicVariableValueType"/>.</para>
        /// </summary>
        public DynamicVariableValueType ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }
        /// <summary>
        /// Aktualna wartosc zmiennej. Jezeli zmienna posiada funkcje dostarczajaca wartosc, wartosc jest
        /// odswiezana przed odczytem.
        /// </summary>
        public object Value
        {
            get
            {
                return this.GetValue<object>(VariableField.Value);
            }
            set
            {
                SetValue(value, false);
            }
        }
        /// <summary>
        /// Aktualna wartosc zmiennej typu data (rowniez data z godzina).
        /// </summary>
        public DateTime DateTimeValue
        {
            get
            {
                return this.GetValue<DateTime>(VariableField.DateTime);
            }
            set
            {
                StoreField(VariableField.DateTime, value, false);
            }
        }
        /// <summary>
        /// Aktualna wartosc zmiennej typu boolean.
        /// </summary>
        public bool BooleanValue
        {
            get
            {
                return this.GetValue<bool>(VariableField.Boolean);
            }
            set
            {
                StoreField(VariableField.Boolean, value, false);
            }
        }
        /// <summary>
        /// Aktualne ID złożonego typu (na przykład dowolnego słownika).
        /// </summary>
        public int ComplexValueID
        {
            get
            {
                return this.GetValue<int>(VariableField.ComplexId);
            }
            set
            {
                StoreField(VariableField.ComplexId, value, false);
            }
        }
        /// <summary>
        /// Aktualny kod złożonego typu (na przykład kod dowolnego słownika).
        /// </summary>
        public string ComplexValueCode
        {
            get
            {
                return this.GetValue<string>(VariableField.ComplexCode);
            }
            set
            {
                StoreField(VariableField.ComplexCode, value, false);
            }
        }
        /// <summary>
        /// Kod zakresu widocznosci zmiennej.
        /// </summary>
        public DynamicVariableValueRange Range
        {
            get { return _range; }
            set { _range = value; }
        }
        /// <summary>
        /// Typ zakresu. Ustalany czytajac kod odczytany w <see cref="Range"/>.
        /// </summary>
        public DynamicVariableValueRangeType RangeType
        {
            get
            {
                // Range codes below 100 are global, 100 to 999 local, and 1000 or more runtime.
                if ((int)_range < 100) return DynamicVariableValueRangeType.Global;
                if ((int)_range < 1000) return DynamicVariableValueRangeType.Local;
                return DynamicVariableValueRangeType.Runtime;
            }
        }
        /// <summary>
        /// Aktualna wartosc powrzuca jako ciag znakow. W przypadku zmiennej typu data nie posiadajacej skladowej
        /// godzin i etykiety czasu, nie zwraca zer w konstrukcji tekstowej, a pomija je. 
        /// </summary>
        public string ForFileNameValue
        {
            get
            {
                string text = Convert.ToString(Value);
                if (ValueType == DynamicVariableValueType.Date)
                {
                    DateTime dt = DateTimeValue;
                    // Dates are written as yyyy-MM-dd; the time part is added only when nonzero,
                    // e.g. 2020-01-05 00:00:00 gives "2020-01-05", while 09:03:07.045 adds "
                    // 09:03:07.045".
                    text = string.Format("{0}-{1:00}-{2:00}", dt.Year, dt.Month, dt.Day);
                    if (dt.Hour != 0 || dt.Minute != 0 || dt.Second != 0) text += string.Format(" {0:00}:{1:00}:{2:00}", dt.Hour, dt.Minute, dt.Second);
                    if (dt.Millisecond != 0) text += string.Format(".{0:000}", dt.Millisecond);
                }
                else if (ValueType == DynamicVariableValueType.Boolean)
                {
                    // Boolean text comes from resources, not from bool.ToString.
                    text = BooleanValue ? DynamicLanguageResources.Tak : DynamicLanguageResources.Nie;
                }
                else if (ValueType == DynamicVariableValueType.Complex)
                {
                    // A complex value prefers its code and falls back to the numeric ID when the
                    // code is empty.
                    if (!string.IsNullOrEmpty(ComplexValueCode))
                        text = ComplexValueCode;
                    else
                        text = Convert.ToString(ComplexValueID);
                }
                return text;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reset value to default.
        /// </summary>
        public void Reset()
        {
            // Only a provider-backed variable is cleared and marked for refresh; a plain variable
            // keeps its value.
            if (_valueProvider != null)
            {
                _value = null;
                _dateTimeValue = DateTime.MinValue;
                _booleanValue = false;
                _complexId = 0;
                _complexCode = null;
                EnumerableExtensions.ForEach<VariableField>(AllFields(), SetRefreshFlag);
            }
        }
        /// <summary>
        /// Static function of deducing data type of a supplied value.
        /// </summary>
        /// <returns></returns>
        /// <param name="value"></param>
        public static DynamicVariableValueType DefaultType(object value)
        {
            if (value == null) return DynamicVariableValueType.None;
            if (value is string) return DynamicVariableValueType.Text;
            if (value is DateTime) return DynamicVariableValueType.Date;
            // The integer check comes before decimal and bool so any integral type maps to
            // IntegerNumber.
            if (ObjectConversionExtensions.IsIntegerType(value)) return DynamicVariableValueType.IntegerNumber;
            if (value is Decimal) return DynamicVariableValueType.DecimalNumber;
            if (value is bool) return DynamicVariableValueType.Boolean;
            return DynamicVariableValueType.None;
        }
        /// <summary>
        /// Statyczna funkcja parsujaca wartosc zlozona "CODE|ID". Jezeli dane nie maja wymaganej wartosci
        /// zwraca falsz i kod jako typ zmiennej. Gdy poprawna - zwraca prawde, kod i ID jako wartosc zmiennej.
        /// </summary>
        /// <returns></returns>
        /// <param name="value"></param>
        /// <param name="code"></param>
        /// <param name="id"></param>
        public static bool ParseComplexValue(object value, out string code, out int id)
        {
            bool ret = false;
            code = string.Empty;
            id = 0;
            string str = Convert.ToString(value);
            // Only the first separator splits the value, so "A|B|3" gives code "A" and tries to
            // parse "B|3" as the ID, which fails.
            int idx = str.IndexOf(ComplexSeparator);
            if (idx >= 0)
            {
                code = str.Substring(0, idx);
                // A trailing separator ("CODE|") keeps the code but returns false with ID 0.
                if (idx < str.Length - 1)
                {
                    ret = int.TryParse(str.Substring(idx + 1), out id);
                }
            }
            else
            {
                // Text without a separator is taken whole as the code and the result is false.
                code = str;
            }
            return ret;
        }

        /// <summary>
        /// Statyczna funkcja formatujaca wartosc zlozona "CODE|ID" z kodu i ID typu slownikowego.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string FormatComplexValue(string code, object id)
        {
            // id must not be null, since ToString is called on it. ParseComplexValue reads the
            // output back only when the id part is an int.
            return code + ComplexSeparator + id.ToString();
        }

        /// <summary>
        /// Creates a new <see cref="DynamicVariable"/> being a copy of the current instance. 
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The constructor runs Value through SetValue again, so the extra fields are copied
            // afterwards to keep the source's stored values. The clone reads through getters,
            // which can call the provider, and the clone itself has no provider.
            var dupaclone = new DynamicVariable(Name, Value, ValueType, Range);

            // Klonowanie dodatkowych parametrów
            dupaclone.BooleanValue = BooleanValue;
            dupaclone.DateTimeValue = DateTimeValue;
            dupaclone.ComplexValueCode = ComplexValueCode;
            dupaclone.ComplexValueID = ComplexValueID;
            return dupaclone;
        }
        #endregion

        #region Properties/Flags
        private void ClearRefreshFlag(VariableField type)
        {
            _refreshFlags[type] = false;
        }
        private void SetRefreshFlag(VariableField type)
        {
            _refreshFlags[type] = true;
        }
        #endregion

        #region Cast/Convert
        private static IEnumerable<VariableField> AllFields()
        {
            return Enum.GetValues(typeof(VariableField)).Cast<VariableField>();
        }

        private T GetValue<T>(VariableField field)
        {
            // A pending flag on any field pulls a fresh value from the provider, and SetValue then
            // clears every flag, so one read refreshes all fields until Reset sets the flags
            // again.
            if (_refreshFlags[field])
            {
                // The provider gets the original-case name, not the upper-case Name.
                object providedValue = _valueProvider(OrgName);
                SetValue(providedValue, true);
            }
            return this.ReadField<T>(field);
        }
        private T ReadField<T>(VariableField field)
        {
            object fieldValue = _value;
            switch (field)
            {
                case VariableField.DateTime: fieldValue = _dateTimeValue; break;
                case VariableField.Boolean: fieldValue = _booleanValue; break;
                case VariableField.ComplexId: fieldValue = _complexId; break;
                case VariableField.ComplexCode: fieldValue = _complexCode; break;
            }

            if (fieldValue is T typed)
            {
                return typed;
            }

            return (T)Convert.ChangeType(
                fieldValue,
                typeof(T));
        }

        private void StoreField(VariableField field, object value, bool onlyIfPending)
        {
            // When called from the provider (onlyIfPending true), a field is written only if its
            // refresh was still pending; a direct set always writes. The flag is cleared either
            // way.
            if (onlyIfPending && _refreshFlags[field] || !onlyIfPending)
            {
                switch (field)
                {
                    case VariableField.Value: _value = value; break;
                    // Direct casts here throw InvalidCastException if a setter or SetValue passes
                    // a value of the wrong boxed type.
                    case VariableField.DateTime: _dateTimeValue = (DateTime)value; break;
                    case VariableField.Boolean: _booleanValue = (bool)value; break;
                    case VariableField.ComplexId: _complexId = (int)value; break;
                    case VariableField.ComplexCode: _complexCode = (string)value; break;
                }
            }
            _refreshFlags[field] = false;
        }

        private void SetValue(object value, bool fromProvider)
        {
            DateTime date;
            bool flag;
            switch (_valueType)
            {
                case DynamicVariableValueType.Date:
                    date = DateTime.MinValue;
                    if (value != null)
                    {
                        if (value is DateTime) date = (DateTime)value;
                        else DateTime.TryParse(value.ToString(), out date);
                        // A date below year 1800 (including the MinValue left by a failed
                        // TryParse) gets a second attempt through Convert.ToDateTime; an
                        // InvalidCastException or FormatException there keeps the earlier result.
                        if (date.Year < 1800)
                        {
                            try
                            {
                                date = Convert.ToDateTime(value);
                            }
                            catch (InvalidCastException) { }
                            catch (FormatException) { }
                        }

                    }
                    StoreField(VariableField.DateTime, date, fromProvider);
                    break;
                case DynamicVariableValueType.Boolean:
                    flag = false;
                    // Values ObjectConversionExtensions cannot turn into a bool fall back to false
                    // instead of throwing.
                    try
                    {
                        flag = ObjectConversionExtensions.ToBoolean(value);
                    }
                    catch (InvalidCastException) { }
                    StoreField(VariableField.Boolean, flag, fromProvider);
                    break;
                case DynamicVariableValueType.Complex:
                    string strCode = string.Empty;
                    int intId = 0;

                    // For a valid "CODE|ID" the main Value becomes the int ID; otherwise it
                    // becomes the code text, e.g. "FV|12" gives Value 12, code "FV", while "FV"
                    // gives Value "FV" and ID 0.
                    if (ParseComplexValue(value, out strCode, out intId)) value = intId;
                    else value = strCode;

                    StoreField(VariableField.ComplexId, intId, fromProvider);
                    StoreField(VariableField.ComplexCode, strCode, fromProvider);
                    break;
            }

            // DBNull from a data source is stored as an empty string so Value never holds DBNull.
            if (value == DBNull.Value) value = string.Empty;
            StoreField(VariableField.Value, value, fromProvider);
            // All flags are cleared after any store, including for fields the current value type
            // did not touch.
            EnumerableExtensions.ForEach<VariableField>(AllFields(), ClearRefreshFlag);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// <see cref="IDisposable.Dispose"/>
        /// </summary>
        public void Dispose()
        {
            // After Dispose any pending read would call a null provider, so pending flags must not
            // remain set.
            _valueProvider = null;
        }
        #endregion
    }
}
