/*
 * Cash report query with an ID, a date range and account numbers. The dates default to MinValue
 * and the accounts to null.
 */
using System;

namespace Meltalix.Data.ProgramFkItems
{
    public class RaportKBItems
    {
        public object? ID { set; get; }

        public DateTime DataOd { set; get; } = DateTime.MinValue;

        public DateTime DataDo { set; get; } = DateTime.MinValue;

        public string[]? NrKonta { set; get; }
    }
}
