using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// The example's stand-in database (stubs/HostDb): the jobs' T-SQL spellings, as the code writes
    /// them, give on SQLite what they give on SQL Server.
    /// </summary>
    public class HostDbTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own database file, and
        /// Dispose deletes it.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
        private readonly HostDatabase db;

        public HostDbTests()
        {
            db = new HostDatabase(path);
            // Two 13-digit EANs starting with 590 and one 8-digit EAN. So TOP 1 of length 13 in
            // descending order gives 5901234123457, LIKE '590%' counts 2, and MAX gives 96385074.
            foreach (var ean in new[] { "5901234123457", "5901234123419", "96385074" })
            {
                db.Insert("TwrEan", new Dictionary<string, object> { ["TwE_TwrId"] = 1, ["TwE_EAN"] = ean });
            }
            db.Insert("Towary", new Dictionary<string, object> { ["Twr_TwrId"] = 7, ["Twr_Kod"] = "KAWA" });
            db.Insert("DeklNag", new Dictionary<string, object> { ["DkN_DkNID"] = 3, ["DkN_TypDeklar"] = 120, ["DkN_RokMiesiac"] = 202503, ["DkN_Numer"] = 2 });
        }

        public void Dispose() => File.Delete(path);

        [Theory]
        [InlineData("SELECT TOP 1 TwE_EAN FROM CDN.TwrEan WHERE LEN(TwE_EAN) = @p0 ORDER BY TwE_EAN DESC", 13, "5901234123457")]
        [InlineData("SELECT COUNT(*) FROM [CDN].[TwrEan] WHERE TwE_EAN LIKE @p0 + '%'", "590", "2")]
        [InlineData("IF EXISTS (SELECT TwE_EAN FROM CDN.TwrEan WHERE TwE_EAN = @p0) OR EXISTS (SELECT Twr_TwrId FROM CDN.Towary WHERE Twr_Kod = 'KAWA') SELECT 1 ELSE SELECT 0", "0", "1")]
        [InlineData("select 1 where 1 = (select top 1 1 from CDN.TwrEan where TwE_EAN > @p0) and exists (select top 1 1 from CDN.Towary)", "9", "1")]
        [InlineData("SELECT dateadd(year, @p0 - 1900, dateadd(month, 3 - 1, dateadd(day, 31 - 1, 0)))", 2025, "2025-03-31 00:00:00")]
        [InlineData("SELECT YEAR(CONVERT(datetime, @p0, 120)) * 100 + MONTH(CONVERT(datetime, @p0, 120)) + DAY(@p0) * 0", "2024-05-10", "202405")]
        [InlineData("SELECT b FROM (SELECT a = IsNull(SUM(CASE WHEN (LEN(TwE_EAN) = @p0) THEN 1 ELSE 0 END), 0), b = IsNull(MAX(TwE_EAN), '') FROM CDN.TwrEan) x", 8, "96385074")]
        [InlineData("SELECT CDN.DeklNumer(@p0)", 3, "120/03/2025/2")]
        [InlineData("SELECT CASE WHEN ISNUMERIC(Kon_Wartosc)=1 THEN Kon_Wartosc END FROM (SELECT @p0 AS Kon_Wartosc) k", "x7", null)]
        public void TSqlOfTheJobs_GivesOnTheStandInWhatItGivesOnSqlServer(string sql, object value, string expected)
        {
            using (var connection = db.OpenConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p0";
                parameter.Value = value;
                command.Parameters.Add(parameter);

                var result = command.ExecuteScalar();

                // Null and DBNull both compare as null. A CASE with no matching branch therefore
                // meets the null in the ISNUMERIC row.
                Assert.Equal(expected, result == null || result is DBNull ? null : Convert.ToString(result, CultureInfo.InvariantCulture));
                // The caller's command text must come back exactly as written, whatever is run
                // against SQLite.
                Assert.Equal(sql, command.CommandText);
            }
        }

        [Fact]
        public void AProcedureCall_DoesItsWorkThroughItsView()
        {
            // The second call passes 0 for @Wymuszaj. The result 107 is one row with MAX 7, worked
            // as 1 * 100 + 7. So that call adds no row for 9.
            db.Execute("EXEC [CDN].[AktualizujAtrBufor] @p0, @p1, @p2, @p3, @p4, 1 --@Wymuszaj", 1, 2, 7, 2025, 3);
            db.Execute("EXEC [CDN].[AktualizujAtrBufor] @p0, @p1, @p2, @p3, @p4, 0 --@Wymuszaj", 1, 2, 9, 2025, 3);

            using (var connection = db.OpenConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) * 100 + MAX(AtB_BRBazId) FROM CDN.AtrBufor";
                Assert.Equal(107L, command.ExecuteScalar());
            }
        }
    }
}
