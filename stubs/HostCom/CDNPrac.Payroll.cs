// Stand-in for the accounting host's COM automation API, library CDNPrac: the employee's members the
// service library calls, and the employee's history records (the stand-in's own list of them).
using System;
using System.Collections.Generic;
using System.Linq;

namespace CDNPrac
{
    public partial interface IPracownik
    {
        int ID { get; }
        object GetHistoriaAktualna(DateTime data, int tryb);
    }

    public partial class Pracownik
    {
        /// <summary>The employee's history records, each in force from its DataOd.</summary>
        public List<Historia> Historie { get; } = new List<Historia>();

        /// <summary>The record in force on the date, or null when none is.</summary>
        public object GetHistoriaAktualna(DateTime data, int tryb) =>
            Historie.Where(h => h.DataOd <= data).OrderByDescending(h => h.DataOd).FirstOrDefault();
    }

    public partial class Historia
    {
        public DateTime DataOd { get; set; }
        public string Imie1 { get; set; }
        public string Nazwisko { get; set; }
    }
}
