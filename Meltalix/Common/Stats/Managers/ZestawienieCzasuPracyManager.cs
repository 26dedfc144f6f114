/*
 * Builds a monthly attendance sheet, one item per active user. For each day it takes the earliest
 * login and the latest logout of the chosen login type, marks leave, and records the weekday. The
 * resulting DayInfo goes into the D1–D11 slot of the matching ten-day row by reflection. Daily
 * minutes are summed into a single MonthSummary, and LastDaysCount tells the caller how many day
 * slots are used.
 */
using Common.Functions;
using Common.Stats.Items;
using Meltalix.DB;
using Meltalix.DB.Extensions;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common.Stats.Managers
{
    /// <summary>
    /// Manager zestawienia czasu pracy
    /// </summary>
    public class ZestawienieCzasuPracyManager : StatsManagerCore
    {
        /// <summary>
        /// Lista z elementami zestawienia czasu pracy
        /// </summary>
        public List<ZestawienieCzasuPracyItem> ZestawienieCzasuPracyItem { get; private set; }

        /// <summary>
        /// Max dzień miesiąca (28,29,30 lub 31)
        /// </summary>
        public int LastDaysCount { get; private set; }

        /// <summary>
        /// Wykonuje zestawienie czasu pracy
        /// </summary>
        /// <param name="month">Miesiąc do raportu</param>
        /// <param name="zdalnie">True jeśli zdalnie</param>
        public void Execute(DateTime month, bool zdalnie)
        {
            ZestawienieCzasuPracyItem = new List<ZestawienieCzasuPracyItem>();

            var users = Meltalix.DB.DataLoaders.UsersActiveExt(context.DbSession);

            var dataOd = CustomDateTime.FirstMonthDay(month).Date;
            var dataDo = CustomDateTime.EndDay(CustomDateTime.LastMonthDay(dataOd));

            // The last day number of the month, for example 30 for April; it is also the day
            // loop's upper bound.
            LastDaysCount = dataDo.Day;

            foreach (var user in users)
            {
                var wyn = new ZestawienieCzasuPracyItem()
                {
                    ImieNazwisko = user.UserName,
                    UserId = user.User.ID,
                };

                int dzienMies = 1;
                double czasPracy = 0;

                for (int j = 1; j <= dataDo.Day; j++)
                {
                    // Each day is queried from midnight to CustomDateTime.EndDay of that date.
                    var dayFrom = new DateTime(dataOd.Year, dataOd.Month, j, 0, 0, 0);
                    var dayTo = CustomDateTime.EndDay(dayFrom);

                    // zdalnie selects the login type, and only sessions of that type count.
                    var loginType = zdalnie ? LoginType.WTF : LoginType.MeltalixMelvaRen;
                    var details = user.User.LoginApp.Where(a =>
                    a.LoginTime >= dayFrom &&
                    a.LoginTime <= dayTo &&
                    a.LoginType == loginType).ToList();

                    DateTime? fromDate = details.Count > 0 ? details.Min(a => a.LoginTime) : null;
                    // Logouts equal to DateTime.MaxValue are left out of the maximum. A day whose
                    // only session has that value gets a login time but no logout, and adds no
                    // minutes.
                    DateTime? toDate = details.Count > 0 ? details.Where(a => a.LogoutTime != DateTime.MaxValue).Select(a => (DateTime?)a.LogoutTime).Max() : null;
                    // A day counts as leave when any absence covers its midnight.
                    var czyUrlop = user.User.NieobecnosciPrac.Any(a => a.StartDate <= dayFrom && a.EndDate >= dayFrom);

                    var d = new DayInfo()
                    {
                        DataLogowanie = fromDate,
                        DataWylogowania = toDate,
                        Dzien = j,
                        DayOfWeek = dayFrom.DayOfWeek,
                        Urlop = czyUrlop
                    };

                    if (fromDate != null && toDate != null && toDate != DateTime.MaxValue)
                    {
                        // Only the clock times are subtracted and the dates are ignored, for
                        // example 08:15:00 to 16:45:30 adds 510.5 minutes.
                        var tf = new TimeSpan(fromDate.Value.Hour, fromDate.Value.Minute, fromDate.Value.Second);
                        var tt = new TimeSpan(toDate.Value.Hour, toDate.Value.Minute, toDate.Value.Second);
                        czasPracy += (tt - tf).TotalMinutes;
                    }

                    // dzienMies restarts at 1 after days 10 and 20, so day 15 goes to D5 of
                    // Dni11_20 and day 31 to D11 of Dni21End.
                    if (j >= 1 && j <= 10)
                    {
                        SetVal($"D{dzienMies}", wyn.Dni1_10[0], d);
                    }
                    else if (j >= 11 && j <= 20)
                    {
                        SetVal($"D{dzienMies}", wyn.Dni11_20[0], d);
                    }
                    else
                    {
                        SetVal($"D{dzienMies}", wyn.Dni21End[0], d);
                    }

                    dzienMies++;

                    if (j == 10 || j == 20)
                    {
                        dzienMies = 1;
                    }
                }

                // The month's minutes become one TimeSpan, for example 9600 minutes show as
                // "160:00".
                wyn.PodsumowanieMies.Add(new MonthSummary() { CzasPracy = TimeSpan.FromMinutes(czasPracy) });

                ZestawienieCzasuPracyItem.Add(wyn);
            }
        }

        /// <summary>
        /// Ustawia wartość w obiekcie na podstawie nazwy pola i wartości przekazanej w parametrze
        /// </summary>
        /// <param name="propertyName">Nazwa pola docelowa</param>
        /// <param name="z">Docelowy obiekt w którym jest pole propertyName</param>
        /// <param name="v">Wartość do przypisania</param>
        private void SetVal(string propertyName, ZestawienieCzasuPracyItemElem z, object v)
        {
            // The property is looked up by name on each call. A name that does not exist or is
            // read-only is skipped without error, so a slot beyond D11 would be lost silently.
            PropertyInfo prop = typeof(ZestawienieCzasuPracyItemElem).GetProperty(propertyName);
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(z, v);
            }
        }
    }
}
