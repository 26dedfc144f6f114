/*
 * Builds the set of accounting periods that depreciation plans work against, and answers whether a
 * month falls inside a defined period. Periods are read from CDN.OkresyObrach only when the
 * configured bookkeeping type is the account-based one; for any other type the read yields
 * nothing. GetAccountingPeriodsDictionary then takes one of two paths. With nothing read, it fills
 * calendar years keyed by year. Otherwise it keeps the stored periods keyed by OObId and
 * extrapolates twelve-month periods below and above them, reaching fromYear-1 and toYear+1. The
 * helpers add to the dictionary they are given and return that same dictionary.
 */
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Core.FixedAssets.Database.DataAccess;

namespace Optima.Core.FixedAssets.Config
{
    public class AccountingPeriodDataService : IAccountingPeriodDataService
    {
        private readonly IOptimaConfiguration optimaConfiguration;
        private readonly IOptimaDbConnectionFactory optimaDbConnectionFactory;

        public AccountingPeriodDataService(IOptimaConfiguration optimaConfiguration, IOptimaDbConnectionFactory optimaDbConnectionFactory)
        {
            this.optimaConfiguration = optimaConfiguration;
            this.optimaDbConnectionFactory = optimaDbConnectionFactory;
        }

        /// <summary>
        /// The emptiness test picks the fill path, so FillDictWithExtrapolatedValues only runs with
        /// at least one stored period, which its Min and Max calls need.
        /// </summary>
        public IDictionary<int, AccountingPeriodYmData> GetAccountingPeriodsDictionary(int fromYear, int toYear)
        {
            var accountingPeriodDictFromDB = GetAccountingPeriodsDictionaryFromDB();
            return accountingPeriodDictFromDB.Count == 0 ? FillEmptyDict(fromYear, toYear, accountingPeriodDictFromDB) : FillDictWithExtrapolatedValues(fromYear, toYear, accountingPeriodDictFromDB);
        }

        public bool IsMonthInCurrentAccountingPeriod(YearMonth yearAndMonth)
        {
            // Bookkeeping types other than the account-based one have no stored periods, so every
            // month is treated as inside one.
            var accounting = optimaConfiguration.GetValue<int>("RodzajKsiegowosci");
            if (accounting != (int)AccountingType.e_MK_RodzajKsiegowosci_Kontowa)
            {
                return true;
            }

            // The month's last day is tested: start of month, plus one month, minus one day, so
            // February 2024 becomes 29 February 2024; a period ending earlier in that month does
            // not match.
            var date = yearAndMonth.AsStartOfMonthDateTime().AddMonths(1).AddDays(-1);
            var prm = new { date = date };
            var sql = "SELECT OObID = OOb_OObID FROM CDN.OkresyObrach WHERE @date BETWEEN OOb_DataOtw AND OOb_DataKoncowa";
            using (var conn = optimaDbConnectionFactory.CreateCompanyConnection())
            {
                // QueryFirstOrDefault<int?> yields null when no row matches, so any matching row
                // gives true, even if several periods overlap the date.
                var okresObr = conn.QueryFirstOrDefault<int?>(sql, prm);

                return okresObr is not null;
            }
        }

        private IDictionary<int, AccountingPeriodYmData> GetAccountingPeriodsDictionaryFromDB()
        {
            var rY = new Dictionary<int, AccountingPeriodYmData>();

            var accountingPeriodData = GetAccountingPeriodFromDatabase();
            foreach (var x in accountingPeriodData)
            {
                // Dictionary.Add throws if the query returns the same OObId twice.
                rY.Add(x.OObId, x);
            }

            return rY;
        }

        private IList<AccountingPeriodYmData> GetAccountingPeriodFromDatabase()
        {
            IList<AccountingPeriodYmData> rY = new List<AccountingPeriodYmData>();
            var accounting = optimaConfiguration.GetValue<int>("RodzajKsiegowosci");
            // Any other bookkeeping type returns an empty list, which makes
            // GetAccountingPeriodsDictionary fall back to calendar years.
            if (accounting == (int)AccountingType.e_MK_RodzajKsiegowosci_Kontowa)
            {
                using (var conn = optimaDbConnectionFactory.CreateCompanyConnection())
                {
                    // Rows come ordered by opening date, so the list and the dictionary are filled
                    // earliest period first.
                    var sql = @"SELECT OObID = OOb_OObID, Symbol = OOb_Symbol, StartDate = OOb_DataOtw, EndDate = OOb_DataKoncowa, Length = OOb_Dlugosc 
                    FROM CDN.OkresyObrach ORDER BY OOb_DataOtw ASC";
                    var result = conn.Query<AccountingPeriodData>(sql);
                    foreach (var res in result)
                    {
                        // Only the start year and month and the length in months are passed on;
                        // the end date read from the database is not.
                        rY.Add(new AccountingPeriodYmData(res.OObId, res.Symbol, res.StartDate.Year, res.StartDate.Month, res.Length));
                    }
                }
            }
            return rY;
        }

        private static IDictionary<int, AccountingPeriodYmData> FillEmptyDict(int fromYear, int toYear,
            IDictionary<int, AccountingPeriodYmData> accountingPeriodDict)
        {
            // Keys here are calendar years, each period with id 0, a January start and length 12;
            // fromYear 2020 and toYear 2022 add 2019 through 2023, five entries.
            for (var year = fromYear - 1; year <= toYear + 1; year++)
            {
                accountingPeriodDict.Add(year, new AccountingPeriodYmData(0, year.ToString(), year, 1, 12));
            }

            return accountingPeriodDict;
        }

        private static IDictionary<int, AccountingPeriodYmData> FillDictWithExtrapolatedValues(int fromYear, int toYear,
            IDictionary<int, AccountingPeriodYmData> accountingPeriodFromDB)
        {
            var MinStartYear = accountingPeriodFromDB.Values.Min(x => x.Start.Year);
            var MaxEndYear = accountingPeriodFromDB.Values.Max(x => x.End.Year);
            // Takes the last two digits of the largest End.AsInt(); AddHigherPeriods compares this
            // remainder with 12.
            var lastAccountingPeriodIdFromDb = accountingPeriodFromDB.Values.Max(x => x.End.AsInt()) % 100;
            var firstOObId = accountingPeriodFromDB.Values.Min(x => x.OObId);
            var lastOObId = accountingPeriodFromDB.Values.Max(x => x.OObId);

            // Lower periods are added only when the earliest stored period starts in or after
            // fromYear, and upper ones only when the latest ends in or before toYear.
            accountingPeriodFromDB = MinStartYear >= fromYear ? AddLowerPeriods(fromYear, firstOObId, MinStartYear, accountingPeriodFromDB) : accountingPeriodFromDB;
            accountingPeriodFromDB = MaxEndYear <= toYear ? AddHigherPeriods(toYear, lastOObId, MaxEndYear, lastAccountingPeriodIdFromDb, accountingPeriodFromDB) : accountingPeriodFromDB;

            return accountingPeriodFromDB;
        }

        private static IDictionary<int, AccountingPeriodYmData> AddLowerPeriods(int fromYear, int firstOObId, int minStartYear,
            IDictionary<int, AccountingPeriodYmData> accountingPeriodFromDB)
        {
            // Each pass reads the entry under currPeriodId, moves the id down by one and stores a
            // new twelve-month period there, so the chain continues from the entry just added and
            // copies its start month; first id 5 starting July 2021 with fromYear 2020 adds id 4
            // for July 2020 and id 3 for July 2019.
            var currPeriodId = firstOObId;

            for (var year = minStartYear - 1; year >= fromYear - 1; year--)
            {
                if (accountingPeriodFromDB.TryGetValue(currPeriodId, out var accountingPeriod))
                {
                    var currentAccountingPeriod = new AccountingPeriodYmData(0, year.ToString(), year, accountingPeriod.Start.Month, 12);
                    currPeriodId -= 1;
                    accountingPeriodFromDB.Add(currPeriodId, currentAccountingPeriod);
                }
            }

            return accountingPeriodFromDB;
        }

        private static IDictionary<int, AccountingPeriodYmData> AddHigherPeriods(int toYear, int lastOObId, int maxEndYear, int lastAccountingPeriodIdFromDb,
          IDictionary<int, AccountingPeriodYmData> accountingPeriodFromDB)
        {
            var currPeriodId = lastOObId;
            var minYear = maxEndYear + 1;

            // A remainder below 12 makes the first added period fall in the same year as the last
            // stored end; otherwise it falls in the next year.
            if (lastAccountingPeriodIdFromDb < 12)
            {
                minYear = maxEndYear;
            }

            for (var year = minYear; year <= toYear + 1; year++)
            {
                if (accountingPeriodFromDB.TryGetValue(currPeriodId, out var accountingPeriod))
                {
                    // The new period starts the month after the previous entry's end, wrapping 12
                    // to 1; a last stored id 8 ending in June, with remainder 6, adds id 9
                    // starting July of that same year, then further ids until toYear+1.
                    var currentAccountingPeriod = new AccountingPeriodYmData(0, year.ToString(), year, accountingPeriod.End.Month < 12 ? accountingPeriod.End.Month + 1 : 1, 12);
                    currPeriodId += 1;
                    accountingPeriodFromDB.Add(currPeriodId, currentAccountingPeriod);
                }
            }

            return accountingPeriodFromDB;
        }
    }
}
