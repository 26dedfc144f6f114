using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CDNWypb;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.HrPayroll.Payrolls;
using Optima.Core.HrPayroll.Payrolls.Common;
using Optima.Core.HrPayroll.Payrolls.Models;
using Xunit;

namespace Program.Tests.Library
{
    public class PayrollTests
    {
        /// <summary>
        /// What the payroll reads from the host database (cdn.pracidx/PracEtaty, cdn.DokDefinicje,
        /// cdn.ListyPlac), taken here from the stand-in host's store.
        /// </summary>
        private sealed class StoreDataRetriever : IPayrollDataRetriever
        {
            /// <summary>
            /// The documentDefinitionId is ignored; any payroll in the firm's store for the year
            /// and month counts.
            /// </summary>
            private readonly IOptimaApplication application;

            public StoreDataRetriever(IOptimaApplication application) => this.application = application;

            public List<PracownikDataSet> Owners { get; set; } = new List<PracownikDataSet>();
            public int? DefinitionId { get; set; }

            public Task<int?> GetPayrollId(int documentDefinitionId, YearMonth yearMonth)
            {
                var found = HostStore.All(application.Login.Firm, "CDNWyplaty.ListyPlac").Cast<ListaPlac>()
                    .FirstOrDefault(l => l.MiesiacDeklaracji.Rok == yearMonth.Year && l.MiesiacDeklaracji.Miesiac == yearMonth.Month);
                // Null is returned when the store holds no payroll for that month.
                return Task.FromResult(found?.ID);
            }

            /// <summary>
            /// The same list instance is returned each time, so clearing Owners in a test empties
            /// what the next calculation sees.
            /// </summary>
            public Task<List<PracownikDataSet>> GetOwnersForPayrollCalculation(YearMonth yearMonth) => Task.FromResult(Owners);

            public Task<int?> GetDocumentDefinitionIdForPayroll() => Task.FromResult(DefinitionId);
        }

        private static (ServiceProvider Provider, StoreDataRetriever Data) Host(string company, string operatorName = "ADMIN")
        {
            StoreDataRetriever data = null;
            // The factory returns the captured variable, which the next line sets. Every scope
            // resolved afterwards therefore shares that one instance, and changes the test makes
            // to Owners or DefinitionId reach the service.
            var provider = LibraryServices.Build(company, s => s.AddScoped<IPayrollDataRetriever>(sp => data ??= new StoreDataRetriever(sp.GetRequiredService<IOptimaApplication>())), operatorName);
            data = new StoreDataRetriever(provider.GetRequiredService<IOptimaApplication>());
            using var session = provider.GetRequiredService<IOptimaApplication>().CreateSession();
            var definition = session.CreateObject<CDNHeal.DefinicjaDokumentu>();
            var employees = new[] { session.CreateObject<CDNPrac.Pracownik>(), session.CreateObject<CDNPrac.Pracownik>() };
            // IDs are read only after Save, which assigns them.
            session.Save();
            data.DefinitionId = definition.ID;
            data.Owners = employees.Select(e => new PracownikDataSet { ID = e.ID, Akronim = "P" + e.ID }).ToList();
            return (provider, data);
        }

        /// <summary>
        /// Single matches on the month alone and throws if the firm holds two payrolls for that
        /// month. Each test uses its own company so stores do not mix.
        /// </summary>
        private static ListaPlac Payroll(IOptimaApplication application, int month) =>
            HostStore.All(application.Login.Firm, "CDNWyplaty.ListyPlac").Cast<ListaPlac>().Single(l => l.MiesiacDeklaracji.Miesiac == month);

        [Fact]
        public async Task PayrollMonth_IsOpenedCalculatedForEachEmployeeAndClosed()
        {
            var (provider, data) = Host("PAYROLL");
            using var _ = provider;
            using var scope = provider.CreateScope();

            var result = await scope.ServiceProvider.GetRequiredService<IPayrollService>().Calculation.Calculate(new YearMonth(2025, 3));

            Assert.True(result.IsSuccess, result.Text());
            var payroll = Payroll(provider.GetRequiredService<IOptimaApplication>(), 3);
            // The document date is the last day of the month: March 2025 gives the 31st.
            Assert.Equal(new DateTime(2025, 3, 31), payroll.DataDok.Date);
            Assert.True(payroll.Zamknieta.Year == DateTime.Now.Year);
            // One payout per owner, in the owners' order.
            Assert.Equal(data.Owners.Select(o => o.ID), payroll.Wyplaty.Select(w => w.PracownikId));
            Assert.Contains($"Dodano listę płac {payroll.ID} (2025.03)", result.Text());
            Assert.Contains($"Zamknięto listę płac {payroll.ID}", result.Text());
        }

        [Fact]
        public async Task PayrollMonth_StopsAtTheFirstFailure()
        {
            var (provider, data) = Host("PAYROLL_FAIL");
            using var _ = provider;
            using var scope = provider.CreateScope();
            var payrolls = scope.ServiceProvider.GetRequiredService<IPayrollService>();
            var application = provider.GetRequiredService<IOptimaApplication>();

            Assert.True((await payrolls.Calculation.Calculate(new YearMonth(2025, 4))).IsSuccess);
            // Calculating a month that is already closed fails.
            var closedAgain = await payrolls.Calculation.Calculate(new YearMonth(2025, 4));
            data.DefinitionId = null;
            var noDefinition = await payrolls.Calculation.Calculate(new YearMonth(2025, 5));
            data.Owners.Clear();
            // DefinitionId is still null here, yet the expected message is about missing
            // employees, so the owners check runs before the definition check.
            var noOwners = await payrolls.Calculation.Calculate(new YearMonth(2025, 5));

            Assert.True(closedAgain.IsFail);
            Assert.EndsWith("ma status: zamknięta.", closedAgain.Text());
            Assert.Equal("Brak zdefiniowanego schematu numeracji listy płac.", noDefinition.Text());
            Assert.Equal("Brak pracowników do naliczenia wypłat.", noOwners.Text());
            // Neither failed call may leave a May payroll behind.
            Assert.DoesNotContain(HostStore.All(application.Login.Firm, "CDNWyplaty.ListyPlac").Cast<ListaPlac>(), l => l.MiesiacDeklaracji.Miesiac == 5);
        }

        /// <summary>
        /// Booked outranks everything. Exported counts only when the operator works offline;
        /// otherwise a closed payroll reports Closed, and an open one reports None.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 1, true, PayrollStatus.Booked)]
        [InlineData(0, 1, 1, true, PayrollStatus.Exported)]
        [InlineData(0, 1, 0, true, PayrollStatus.Closed)]
        [InlineData(0, 1, 0, false, PayrollStatus.None)]
        [InlineData(0, 0, 0, false, PayrollStatus.None)]
        public void PayrollStatus_BookedOutranksExported_WhichCountsOnlyForOfflineOperators(int booked, int exported, int offline, bool closed, PayrollStatus expected)
        {
            // The operator name differs per row because HostStore keeps operator state by name;
            // rows sharing a name would share the offline flag.
            var operatorName = $"KADRY{booked}{exported}{offline}{closed}";
            // The flag is set before Host builds the services that read it.
            HostStore.Operator(operatorName).ZmianyOffLine = offline;
            var (provider, _) = Host("PAYROLL_STATUS", operatorName);
            using var __ = provider;
            var payroll = new ListaPlac { Zaksiegowana = booked, Wyeksportowana = exported };
            if (closed)
            {
                payroll.Zamknieta = new DateTime(2025, 1, 31);
            }

            Assert.Equal(expected, provider.CreateScope().ServiceProvider.GetRequiredService<IPayrollValidator>().GetPayrollStatus(payroll));
            // A value outside the enum throws instead of giving a text.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((PayrollStatus)9).GetReadablePayrollState());
        }
    }
}
