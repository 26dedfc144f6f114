using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Stats.Managers;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using Xunit;

namespace Program.Tests.Desktop
{
    public class StatsTests
    {
        /// <summary>
        /// The invoice is due on termin and paid dniPoTerminie days after it; a negative value
        /// means paid early. Null means unpaid.
        /// </summary>
        private static PreliminarzItem Faktura(DateTime termin, int? dniPoTerminie) => new PreliminarzItem
        {
            NumerFaktury = "FV/" + dniPoTerminie,
            TerminPlatnosci = termin,
            DataZaplaty = dniPoTerminie.HasValue ? termin.AddDays(dniPoTerminie.Value) : (DateTime?)null
        };

        /// <summary>
        /// Each client gets a database row with its office code and, under the same id, an entry in
        /// the program with invoices due 40 days ago. A client with no code is saved too and never
        /// appears in the ranking.
        /// </summary>
        private static List<Common.Stats.Items.PayRankItem> Ranking(params (string kod, int?[] dni)[] klienci)
        {
            var context = FakeProgramFk.NewContext();
            var program = new FakeProgramFk();
            using (var tx = context.DbSession.BeginTransaction())
            {
                int id = 1;
                foreach (var (kod, dni) in klienci)
                {
                    context.DbSession.Save(new Kontrahenci { OptimaLogin = kod, NIP = "NIP" + kod, BazaBiuraKod = kod });
                    program.KontrahenciList.Add(new KontrahentItem { ID = id, Akronim = kod });
                    program.Preliminarz[id.ToString()] = dni.Select(d => Faktura(DateTime.Today.AddDays(-40), d)).ToList();
                    id++;
                }
                context.DbSession.Save(new Kontrahenci { OptimaLogin = "bez kodu" });
                tx.Commit();
            }
            var manager = new PayRankManager();
            manager.Init(context);
            manager.Execute(program, (PayRankMiesiaceWstecz)3);
            return manager.Items;
        }

        [Fact]
        public void PayRank_RanksClientsFromDatabaseRowsAndSchedule()
        {
            // A and C each score 100 + 15 (paid 12 days early) + 5 (paid on the day) = 120. B
            // scores 100 − 50 = 50. Equal ranks share number 1 and keep their input order, so B is
            // 2.
            var items = Ranking(("A", new int?[] { -12, 0 }), ("B", new int?[] { 30 }), ("C", new int?[] { -12, 0 }));

            Assert.Equal(new[] { "A", "C", "B" }, items.Select(i => i.KlientFkName));
            Assert.Equal(new[] { 120, 120, 50 }, items.Select(i => i.Rank));
            Assert.Equal(new[] { 1, 1, 2 }, items.Select(i => i.RankNumber));
        }

        /// <summary>
        /// Scores by days against the due date: −10 and earlier give 15, −9..−5 give 10, −4..1 give
        /// 5, 2..5 give −10, 6..10 give −20, 11..20 give −30, and 21 or later or unpaid give −50.
        /// The rank is 100 plus the scores.
        /// </summary>
        [Theory]
        [InlineData(-10, 15)]
        [InlineData(-9, 10)]
        [InlineData(-5, 10)]
        [InlineData(-4, 5)]
        [InlineData(1, 5)]
        [InlineData(2, -10)]
        [InlineData(6, -20)]
        [InlineData(11, -30)]
        [InlineData(20, -30)]
        [InlineData(21, -50)]
        [InlineData(null, -50)]
        public void PayRank_ScoresDaysAgainstTheDueDate(int? dni, int pkt)
        {
            var item = Ranking(("A", new[] { dni })).Single();

            Assert.Equal(pkt, item.FvatItems.Single().RankPkt);
            Assert.Equal(100 + pkt, item.Rank);
        }

        [Fact]
        public void WorkTimeSheet_IsBuiltFromLoginsAndAbsences()
        {
            var context = FakeProgramFk.NewContext();
            // February 2024 has 29 days.
            var month = new DateTime(2024, 2, 1);
            using (var tx = context.DbSession.BeginTransaction())
            {
                var user = new Users { Name = "Anna Nowak" };
                user.LoginApp.Add(new LoginApp { User = user, LoginType = LoginType.MeltalixMelvaRen, LoginTime = new DateTime(2024, 2, 5, 8, 15, 0), LogoutTime = new DateTime(2024, 2, 5, 12, 0, 0) });
                // A day counts from the first login to the last logout, breaks included: 08:15 to
                // 16:45 gives 8:30.
                user.LoginApp.Add(new LoginApp { User = user, LoginType = LoginType.MeltalixMelvaRen, LoginTime = new DateTime(2024, 2, 5, 13, 0, 0), LogoutTime = new DateTime(2024, 2, 5, 16, 45, 0) });
                // A login of another type is not counted, so day 6 shows "-----".
                user.LoginApp.Add(new LoginApp { User = user, LoginType = LoginType.WTF, LoginTime = new DateTime(2024, 2, 6, 7, 0, 0), LogoutTime = new DateTime(2024, 2, 6, 9, 0, 0) });
                // A logout of MaxValue shows only the start on day 29 and adds no time to the
                // month.
                user.LoginApp.Add(new LoginApp { User = user, LoginType = LoginType.MeltalixMelvaRen, LoginTime = new DateTime(2024, 2, 29, 9, 0, 0), LogoutTime = DateTime.MaxValue });
                // The absence on 12–13 February marks day 12 (D2 of days 11–20) as leave.
                user.NieobecnosciPrac.Add(new NieobecnosciPrac { User = user, StartDate = new DateTime(2024, 2, 12), EndDate = new DateTime(2024, 2, 13) });
                context.DbSession.Save(user);
                // An inactive user is left out of the sheet.
                context.DbSession.Save(new Users { Name = "Nieaktywny", Aktywny = false });
                tx.Commit();
            }
            // The session is cleared so the manager loads users from the database and not from
            // cached objects.
            context.DbSession.Clear();

            var manager = new ZestawienieCzasuPracyManager();
            manager.Init(context);
            manager.Execute(month, false);

            var wyn = Assert.Single(manager.ZestawienieCzasuPracyItem);
            Assert.Equal("Anna Nowak", wyn.ImieNazwisko);
            Assert.Equal(29, manager.LastDaysCount);
            Assert.Equal("od 08:15 do 16:45", wyn.Dni1_10[0].D5.ToString());
            Assert.Equal("-----", wyn.Dni1_10[0].D6.ToString());
            Assert.True(wyn.Dni11_20[0].D2.Urlop);
            Assert.Equal("od 09:00 ", wyn.Dni21End[0].D9.ToString());
            Assert.Equal("8:30", wyn.PodsumowanieMies[0].CzasPracyStr);
        }
    }
}
