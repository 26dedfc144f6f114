// Stand-in for the accounting host's COM automation API, library CDNPrac: the kind of a person of the
// HR records and the period and working time of each history record, as the desktop program's payroll
// statistics read them.
using System;

namespace CDNPrac
{
    public partial class Pracownik
    {
        /// <summary>1: an employee, 2: an owner, 3: a contractor (civil-law contract).</summary>
        public int Typ { get; set; } = 1;
    }

    public partial class Historia
    {
        /// <summary>The record's last day; null while it is in force.</summary>
        public DateTime? DataDo { get; set; }

        /// <summary>The working time as a part of full time (0 for a zero-time contract).</summary>
        public decimal Etat { get; set; } = 1;
    }
}
