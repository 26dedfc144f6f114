// Stand-in for the InsERT GT program: a declaration of the company for a month (VAT-7, PIT-5, ...).
using System;

namespace InsertGT
{
    public class GtDeklaracja
    {
        public string Symbol { get; set; }
        public DateTime Okres { get; set; }
    }
}
