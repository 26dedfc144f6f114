/*
 * Holds one settlement's document number, amount, date and days of delay.
 */
using System;

namespace Meltalix.Data.ProgramFkItems
{
    public class RozliczenieKBItem
    {
        public string Numer { set; get; } = string.Empty;

        public decimal Kwota { set; get; } 

        public DateTime DataDok { set; get; }

        public int DniZwloki { set; get; }
    }
}
