/*
 * Country entry whose ID, code and name are fixed by the constructor and read-only from outside.
 */
using System;

namespace Meltalix.Data.Items
{
    public class CountryItem
    {
        public int ID { get; private set; }
        public String Code { get; private set; } = string.Empty;
        public String Name { get; private set; } = string.Empty ;

        public CountryItem(int id, String code, String name)
        {
            ID = id;
            Code = code;
            Name = name;
        }

        /// <summary>
        /// Shows the ID and code only, for example "5 - PL".
        /// </summary>
        public override string ToString()
        {
            return $"{ID} - {Code}";
        }
    }
}
