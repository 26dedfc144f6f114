/*
 * Converts strings to members of the enum type T, such as for property-grid editing, by looking
 * each string up by member name in a sorted map from name to value. The map is filled by SetValues
 * in the constructor and filled again before each conversion or listing of standard values;
 * unknown strings and non-string input give default(T).
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;


namespace Priteno.Common
{
    internal class EnumTypeConverter<T> : StringConverter where T : struct, System.IComparable, System.IFormattable, System.IConvertible
    {
        private IDictionary<string, T> dictionary;
        private readonly System.Type type;

        public EnumTypeConverter()
        {
            this.type = typeof(T);
            this.SetValues();
        }

        protected bool IsEnum => this.type.IsEnum;

        protected T Default => default;


        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            this.SetValues();

            if (value is string strValue)
            {
                // Only an exact member name matches; for example "Red" gives Color.Red, while
                // "red" or "5" falls through to Default.
                if (this.dictionary.TryGetValue(strValue, out T typedValue))
                    return typedValue;

                return this.Default;
            }

            return this.Default;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            this.SetValues();

            // The values come out ordered by member name, not by numeric value, because the
            // dictionary is sorted by key.
            return new StandardValuesCollection((System.Collections.ICollection)this.dictionary.Values);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return System.Enum.IsDefined(this.type, value);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        private void SetValues()
        {
            if (this.IsEnum)
            {
                if (this.dictionary == null)
                {                                                       
                    this.dictionary = new SortedDictionary<string, T>();
                }

                foreach (T value in System.Enum.GetValues(typeof(T)))
                {
                    // Assigning through the indexer rather than calling Add means aliases that
                    // print the same name, and repeated refreshes, overwrite the entry instead of
                    // throwing.
                    this.dictionary[value.ToString()] = value;
                }
            }
        }
    }
}
