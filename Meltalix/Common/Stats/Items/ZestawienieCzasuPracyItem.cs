/*
 * Models one employee's monthly attendance grid. Days are split across three rows: days 1–10, days
 * 11–20, and day 21 to the end of the month. Each row holds up to eleven DayInfo slots.
 * ZestawienieCzasuPracyManager fills the slots by property name and adds a single month total.
 */
using Common.Functions;
using Common.Functions.Extensions;
using System;
using System.Collections.Generic;

namespace Common.Stats.Items
{
    public class ZestawienieCzasuPracyItem
    {
        /// <summary>
        /// Imię i nazwisko pracownika
        /// </summary>
        public string ImieNazwisko { get; set; } = string.Empty;

        /// <summary>
        /// Dni 1-10
        /// </summary>
        public List<ZestawienieCzasuPracyItemElem> Dni1_10 { get; set; } = new List<ZestawienieCzasuPracyItemElem>();

        /// <summary>
        /// Dni 11-20
        /// </summary>
        public List<ZestawienieCzasuPracyItemElem> Dni11_20 { get; set; } = new List<ZestawienieCzasuPracyItemElem>();

        /// <summary>
        /// Dni 21 - koniec miesiąca
        /// </summary>
        public List<ZestawienieCzasuPracyItemElem> Dni21End { get; set; } = new List<ZestawienieCzasuPracyItemElem>();


        public List<MonthSummary> PodsumowanieMies { get; set; } = new List<MonthSummary>();

        /// <summary>
        /// Each list gets exactly one element, because the manager always writes into index 0 of
        /// each list.
        /// </summary>
        public ZestawienieCzasuPracyItem()
        {
            Dni1_10.Add(new ZestawienieCzasuPracyItemElem());
            Dni11_20.Add(new ZestawienieCzasuPracyItemElem());
            Dni21End.Add(new ZestawienieCzasuPracyItemElem());
        }

        public int UserId { get; set; }

        public override string ToString()
        {
            return ImieNazwisko;
        }
    }

    public class ZestawienieCzasuPracyItemElem
    {
        public DayInfo D1 { get; set; }
        public DayInfo D2 { get; set; }
        public DayInfo D3 { get; set; }
        public DayInfo D4 { get; set; }
        public DayInfo D5 { get; set; }
        public DayInfo D6 { get; set; }
        public DayInfo D7 { get; set; }
        public DayInfo D8 { get; set; }
        public DayInfo D9 { get; set; }
        public DayInfo D10 { get; set; }
        /// <summary>
        /// The eleventh slot is used only by the last row, for day 31.
        /// </summary>
        public DayInfo D11 { get; set; }
    }

    public class DayInfo
    {
        public int Dzien { get; set; }
        public DateTime? DataLogowanie { get; set; }
        public DateTime? DataWylogowania { get; set; }

        public DayOfWeek DayOfWeek { get; set; }
        public bool Urlop { get; set; }

        /// <summary>
        /// Gives the full difference between logout and login, including any date change, or zero
        /// when either time is missing.
        /// </summary>
        public TimeSpan CzasPracy { get => (DataLogowanie.HasValue && DataWylogowania.HasValue)? TimeSpan.FromSeconds((DataWylogowania.Value - DataLogowanie.Value).TotalSeconds) : TimeSpan.Zero; }

        private string GetFromToDate()
        {
            string txt = string.Empty;

            if (DataLogowanie.HasValue)
            {
                txt = txt + "od " + DataLogowanie.Value.TimeOfDay.TimeSpanToGodzMin() + " ";
            }

            if (DataWylogowania.HasValue)
            {
                txt = txt + "do " + DataWylogowania.Value.TimeOfDay.TimeSpanToGodzMin();
            }

            // Leave, Saturday and Sunday labels replace the built time text even when login times
            // exist. "-----" is returned only when neither time is set.
            if (Urlop) return "Urlop";

            if (DayOfWeek == DayOfWeek.Saturday) return "Sobota";
            if (DayOfWeek == DayOfWeek.Sunday) return "Niedziela";

            return string.IsNullOrEmpty(txt) ? "-----" : txt;
        }


        public override string ToString()
        {
            return GetFromToDate();
        }
    }

    public class MonthSummary
    {
        public TimeSpan CzasPracy { get; set; } = TimeSpan.Zero;

        /// <summary>
        /// Hours are not wrapped at 24, for example 30 h 5 min shows as "30:05".
        /// </summary>
        public string CzasPracyStr => $"{(int)CzasPracy.TotalHours}:{CzasPracy.Minutes:D2}";


    }
}
