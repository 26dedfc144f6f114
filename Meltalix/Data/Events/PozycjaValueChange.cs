using Common.Enums;
using System;

namespace Meltalix.Data.Events
{
    /// <summary>
    /// A change of one amount of a VAT line: the new value, which amount, and the line.
    /// </summary>
    public class PozycjaValueChange : EventArgs
    {
        public decimal Value { get; private set; }
        public ChangeValueType Type { get; private set; }
        public object Pozycja { get; private set; }

        public PozycjaValueChange(decimal value, ChangeValueType type, object pozycja)
        {
            Value = value;
            Type = type;
            Pozycja = pozycja;
        }
    }
}
