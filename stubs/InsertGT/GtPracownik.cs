// Stand-in for the InsERT GT program: an employee's contract (employment or civil-law).
using System;

namespace InsertGT
{
    public class GtPracownik
    {
        public bool UmowaOPrace { get; set; }
        public decimal Etat { get; set; }
        public DateTime Od { get; set; }
        public DateTime? Do { get; set; }
    }
}
