/*
 * Runs the PIT-11 calculation through the declarations data-flow manager with three fakes. A
 * payroll answers each company query with one employee's rows as a data reader, and a calculator
 * records each input and returns a set answer. A declarations store numbers what it saves. Each
 * test adds payouts for Nowak or Kowalska and calls Calculate for December of a year. It then
 * reads the JSON the calculator got and the DeklNag rows saved, traced against the 85528 limit set
 * in the configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CDNDeklaracje;
using CDNPlcfg;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.DeclarationsService;
using Optima.Core.DeclarationsService.DeclarationsDbServices;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxpayerModels;
using Optima.Results;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// The PIT-11 flow as AddOptimaCore builds it. The company database is given through
    /// IOptimaDbConnectionFactory (a connection that answers each of the flow's queries from the rows
    /// below, by the employee asked for), the saved declarations through IDeclarationsDbContext.
    /// </summary>
    public class Pit11Tests
    {
        /// <summary>
        /// Employee ids; each query is answered only with the rows for the id it asks for.
        /// </summary>
        private const int Nowak = 1, Kowalska = 2;

        private sealed class Payroll : IOptimaDbConnectionFactory
        {
            public readonly List<Taxpayer> Employees = new List<Taxpayer>();
            /// <summary>
            /// Each list pairs a row with the employee it answers for, while Employees carry their
            /// own Id.
            /// </summary>
            public readonly List<(int Employee, Pit11PayoutRow Row)> Payouts = new List<(int, Pit11PayoutRow)>();
            public readonly List<(int Employee, Pit11OthersPayoutRow Row)> Others = new List<(int, Pit11OthersPayoutRow)>();
            public readonly List<(int Employee, PitRPayoutRows Row)> PitR = new List<(int, PitRPayoutRows)>();

            /// <summary>
            /// Only the company connection exists here; asking for the configuration connection
            /// throws.
            /// </summary>
            public IDbConnection CreateConfigConnection() => throw new NotSupportedException();
            public IDbConnection CreateCompanyConnection() => new Connection(this);

            /// <summary>
            /// The first fragment found in the query text decides the table: employees, other
            /// payouts, PIT-R rows, and otherwise the ordinary payouts.
            /// </summary>
            public IEnumerable<object> Rows(string sql, int employee) =>
                sql.Contains("CDN.PracEtaty") ? Employees.Where(e => e.Id == employee)
                : sql.Contains("NameForPit8c") ? Others.Where(r => r.Employee == employee).Select(r => (object)r.Row)
                : sql.Contains("LPL_Miesiac AS Month") ? PitR.Where(r => r.Employee == employee).Select(r => (object)r.Row)
                : Payouts.Where(r => r.Employee == employee).Select(r => (object)r.Row);
        }

        /// <summary>
        /// Tracks only an open or closed state, and transactions are refused. Every command it
        /// creates reads from the same payroll.
        /// </summary>
        private sealed class Connection : DbConnection
        {
            private readonly Payroll payroll;
            private ConnectionState state;
            public Connection(Payroll payroll) => this.payroll = payroll;
            public override string ConnectionString { get; set; } = "payroll";
            public override string Database => "CDN_PIT11";
            public override string DataSource => string.Empty;
            public override string ServerVersion => string.Empty;
            public override ConnectionState State => state;
            public override void Open() => state = ConnectionState.Open;
            public override void Close() => state = ConnectionState.Closed;
            public override void ChangeDatabase(string databaseName) { }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
            protected override DbCommand CreateDbCommand() => new Command(payroll) { Connection = this };
        }

        private sealed class Command : DbCommand
        {
            private readonly Payroll payroll;
            /// <summary>
            /// The parameters live in a SqlCommand's collection, so CreateDbParameter returns
            /// SqlParameter and the reader can cast each parameter to it.
            /// </summary>
            private readonly SqlCommand parameters = new SqlCommand();
            public Command(Payroll payroll) => this.payroll = payroll;
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => parameters.Parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() => new SqlParameter();
            /// <summary>
            /// Only reads are answered; non-query and scalar calls throw.
            /// </summary>
            public override int ExecuteNonQuery() => throw new NotSupportedException();
            public override object ExecuteScalar() => throw new NotSupportedException();

            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
            {
                // The employee is the first parameter named id, employeeId or taxpayerId, with or
                // without @. If there is none, First throws, and the value must unbox as int.
                var employee = parameters.Parameters.Cast<SqlParameter>()
                    .First(p => p.ParameterName.TrimStart('@') is "id" or "employeeId" or "taxpayerId").Value;
                var rows = payroll.Rows(CommandText, (int)employee).ToList();
                var table = new DataTable();
                // Columns come from the first row's writable properties, so with no rows the
                // reader is empty. Nullable types are unwrapped, and an enum column takes the
                // enum's underlying type.
                var properties = rows.FirstOrDefault()?.GetType().GetProperties().Where(p => p.CanWrite).ToList() ?? new List<System.Reflection.PropertyInfo>();
                foreach (var property in properties)
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    table.Columns.Add(property.Name, type.IsEnum ? Enum.GetUnderlyingType(type) : type);
                }
                foreach (var row in rows)
                {
                    // Values follow the order of the properties, and a null value is stored as
                    // DBNull.
                    table.Rows.Add(properties.Select(p => p.GetValue(row) ?? DBNull.Value).ToArray());
                }
                return table.CreateDataReader();
            }
        }

        /// <summary>
        /// Parses each input as JSON and records it with its type and version, then returns Answer,
        /// which a test may change beforehand.
        /// </summary>
        private sealed class Calculator : IDeclarationsApiService
        {
            public readonly List<(int Type, int Version, JObject Input)> Calls = new List<(int, int, JObject)>();
            public string Answer = "{\"Wynik\":\"policzona\"}";

            public Task<string> Calculate(int declarationType, int declarationVersion, string inputData)
            {
                Calls.Add((declarationType, declarationVersion, JObject.Parse(inputData)));
                return Task.FromResult(Answer);
            }
        }

        /// <summary>
        /// Only Add is overridden; it records the entity in Rows, which SaveChangesAsync later
        /// scans.
        /// </summary>
        private sealed class DeklNagSet : DbSet<DeklNag>
        {
            public readonly List<DeklNag> Rows = new List<DeklNag>();
            public override DeklNag Add(DeklNag entity)
            {
                Rows.Add(entity);
                return entity;
            }
        }

        private sealed class Declarations : IDeclarationsDbContext
        {
            private readonly DeklNagSet set = new DeklNagSet();
            public readonly List<DeklNag> Saved = new List<DeklNag>();
            /// <summary>
            /// The setter ignores assignments, so every caller gets the recording set.
            /// </summary>
            public DbSet<DeklNag> DeklNag { get => set; set { } }

            public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
            {
                // Only rows not yet saved are taken. Each new DeklNag gets the next id by count
                // (the first is 1, the second 2), and its DeklElems get that id too; the number of
                // new rows is returned.
                var added = set.Rows.Except(Saved).ToList();
                foreach (var deklNag in added)
                {
                    Saved.Add(deklNag);
                    deklNag.DkN_DkNID = Saved.Count;
                    foreach (var deklElem in deklNag.DeklElems)
                    {
                        deklElem.DkE_DkNID = deklNag.DkN_DkNID;
                    }
                }
                return Task.FromResult(added.Count);
            }

            /// <summary>
            /// Looks up a saved header by DkN_DkNID whatever property name or includes are passed.
            /// An unknown id, or a T that DeklNag cannot be cast to, gives null.
            /// </summary>
            public Task<T> GetEntityWithIncludesAsync<T>(int id, string idPropertyName, params string[] includes) where T : class =>
                Task.FromResult(Saved.FirstOrDefault(d => d.DkN_DkNID == id) as T);
        }

        private readonly Payroll payroll = new Payroll();
        private readonly Calculator calculator = new Calculator();
        private readonly Declarations declarations = new Declarations();
        private readonly IDeclarationsDataFlowManager manager;

        public Pit11Tests()
        {
            // The declarations context is scoped, but its factory returns the one instance, so
            // every scope shares the saved rows.
            var provider = LibraryServices.Build("PIT11", services =>
            {
                services.AddSingleton<IOptimaDbConnectionFactory>(payroll);
                services.AddSingleton<IDeclarationsApiService>(calculator);
                services.AddScoped<IDeclarationsDbContext>(_ => declarations);
            });
            var configuration = provider.GetRequiredService<IOptimaConfiguration>();
            // The NIP comes back in the calculator input's header. LimitPrzychodow 85528 is the
            // limit the under-26 cases below are traced against.
            configuration.SetValue("NIP", "5260001246");
            configuration.SetValue("/Program/Płace/Wskaźniki/LimitPrzychodow", 85528);
            manager = provider.CreateScope().ServiceProvider.GetRequiredService<IDeclarationsDataFlowManager>();

            // Kowalska, born in 2002, is under 26 in 2024; Nowak, born in 1980, is not.
            payroll.Employees.Add(new Taxpayer { Id = Nowak, LastName = "Nowak", BirthDate = new DateTime(1980, 5, 10), Gender = "M" });
            payroll.Employees.Add(new Taxpayer { Id = Kowalska, LastName = "Kowalska", BirthDate = new DateTime(2002, 3, 1), Gender = "K" });
        }

        /// <summary>
        /// A payout at PIT-11 position 1, paid on the 10th and declared in its own month, with
        /// costs of 250 and no advance tax unless given.
        /// </summary>
        private static Pit11PayoutRow Salary(int year, int month, decimal value, decimal costs = 250m, int tax = 0) => new Pit11PayoutRow
        {
            PositionOnPit11 = 1, PositionPitCode = "PIT- 1", SocialTaxCode = "0110", Value = value, Costs = costs, AdvanceTax = tax,
            Day = 10, Month = month, Year = year, DeclarationYear = year, DeclarationMonth = month
        };

        /// <summary>
        /// Calculates for December of the year, at version 29 unless another is given.
        /// </summary>
        private Task<Result> Calculate(int employee, int year = 2024, int version = 29) =>
            manager.Calculate(new DeclarationHeader { Type = TypDeklarEnum.CitPd7aInd, Version = version, YearMonth = new YearMonth(year, 12), EmployeeId = employee });

        /// <summary>
        /// Reads a field under TaxpayerIncome in the last input the calculator received.
        /// </summary>
        private JToken Income(string path) => calculator.Calls.Last().Input.SelectToken("DeclarationData.Pit11TaxReturnInputData.TaxpayerIncome." + path);

        [Fact]
        public async Task AYearOfPayoutsForTwoEmployees_IsCalculatedSentAndSavedAsDeklNagWithItsDeklElems()
        {
            // Nowak: 12 × 6000 = 72000 revenue, 12 × 250 = 3000 costs, 69000 income, 12 × 400 =
            // 4800 tax and 12 × 800 = 9600 social contributions. Kowalska: 12 × 8000 = 96000
            // exempt under 26, of which 85528 stays exempt and 10472 becomes taxable.
            for (var month = 1; month <= 12; month++)
            {
                var standard = Salary(2024, month, 6000m, tax: 400);
                standard.PensionContribution = 800m;
                standard.HealthInsuranceContribution = 500m;
                payroll.Payouts.Add((Nowak, standard));
                var under26 = Salary(2024, month, 8000m);
                under26.AdvanceTaxExempted = TaxAdvanceExemptionType.FullExemption;
                under26.AdvanceTaxExemptionCause = TaxAdvanceExemptionCause.Under26Age;
                payroll.Payouts.Add((Kowalska, under26));
            }

            Assert.True((await Calculate(Nowak)).IsSuccess);
            var nowak = calculator.Calls.Last();
            Assert.True((await Calculate(Kowalska)).IsSuccess);
            var kowalska = calculator.Calls.Last();

            // The calculator gets type 5, version 29 and InstantSubmit true.
            Assert.Equal((5, 29), (nowak.Type, nowak.Version));
            Assert.True((bool)nowak.Input["InstantSubmit"]);
            var employment = nowak.Input.SelectToken("DeclarationData.Pit11TaxReturnInputData.TaxpayerIncome.Naleznosci_stosunek_pracy");
            Assert.Equal(new[] { 72000m, 3000m, 69000m, 4800m }, new[] { "Przychod", "Koszty", "Dochod", "Podatek" }.Select(k => (decimal)employment[k]));
            Assert.Equal(9600m, (decimal)nowak.Input.SelectToken("DeclarationData.Pit11TaxReturnInputData.TaxpayerIncome.Skladki.Spoleczne_art26_odl"));
            var exempt = kowalska.Input.SelectToken("DeclarationData.Pit11TaxReturnInputData.TaxpayerIncome");
            Assert.Equal(85528m, (decimal)exempt.SelectToken("Przychody_zwolnione.Art21_ust1_pkt148.Stosunek_pracy_i_pokrewne"));
            Assert.Equal(10472m, (decimal)exempt.SelectToken("Naleznosci_stosunek_pracy_26lat.Przychod"));
            Assert.Equal("5260001246", (string)kowalska.Input.SelectToken("DeclarationData.Pit11TaxReturnInputData.DeclarationDataHeader.TaxIdentificationNumber"));

            // One DeklNag is saved per employee, in call order, for 202412 at version 29. Element
            // 1 holds the calculator's answer, 100004 holds 1 January 2024 as a Clarion date,
            // 100107 holds 1, and element 2 holds a 40-character text.
            Assert.Equal(new[] { Nowak, Kowalska }, declarations.Saved.Select(d => d.DkN_PraID));
            foreach (var deklNag in declarations.Saved)
            {
                Assert.Equal((5, 202412, 29), (deklNag.DkN_TypDeklar, deklNag.DkN_RokMiesiac, deklNag.DkN_Wersja));
                Assert.Equal(new[] { 1, 2, 3, 100004, 100005, 100107 }, deklNag.DeklElems.Select(e => e.DkE_Numer).OrderBy(n => n));
                Assert.Equal(calculator.Answer, deklNag.DeklElems.Single(e => e.DkE_Numer == 1).DkE_WartoscTekst);
                Assert.Equal(new DateTime(2024, 1, 1).ToClarionDate(), deklNag.DeklElems.Single(e => e.DkE_Numer == 100004).DkE_WartoscL);
                Assert.Equal(1m, deklNag.DeklElems.Single(e => e.DkE_Numer == 100107).DkE_WartoscM);
                Assert.Equal(40, deklNag.DeklElems.Single(e => e.DkE_Numer == 2).DkE_WartoscTekst.Length);
            }
        }

        /// <summary>
        /// Third case: 60000 + 40000 = 100000 is 14472 over the limit. That amount comes off the
        /// employment, leaving 60000 − 14472 = 45528 exempt, while the contract keeps all 40000.
        /// </summary>
        [Theory]
        [InlineData(96000, 0, 85528, 0, 10472)]   // one exempt source over the limit: the excess becomes taxable revenue
        [InlineData(60000, 0, 60000, 0, 0)]       // under the limit: all stays exempt
        [InlineData(60000, 40000, 45528, 40000, 14472)] // two sources over the limit: the excess comes off the first and becomes its taxable revenue
        public async Task Under26Exemption_IsCappedAtTheConfiguredLimit(int employment, int contract, int exemptEmployment, int exemptContract, int taxable)
        {
            var salary = Salary(2024, 6, employment);
            salary.AdvanceTaxExempted = TaxAdvanceExemptionType.FullExemption;
            payroll.Payouts.Add((Kowalska, salary));
            if (contract > 0)
            {
                var agreement = Salary(2024, 7, contract);
                // The contract payout is marked by its standard type and paid in July.
                agreement.StandardType = StandardowyTypSkladnikaEnum.PrzychSwolnZlecUmAutSpWksiega;
                payroll.Payouts.Add((Kowalska, agreement));
            }

            await Calculate(Kowalska);

            Assert.Equal(exemptEmployment, (decimal)Income("Przychody_zwolnione.Art21_ust1_pkt148.Stosunek_pracy_i_pokrewne"));
            Assert.Equal(exemptContract, (decimal)Income("Przychody_zwolnione.Art21_ust1_pkt148.Umowy_zlecenia"));
            Assert.Equal(taxable, (decimal)Income("Naleznosci_stosunek_pracy_26lat.Przychod"));
        }

        [Fact]
        public async Task Under26MaternityBenefitOverTheLimit_BecomesUnder26MaternityRevenue()
        {
            // 96000 with no costs: 85528 stays exempt maternity benefit, 96000 − 85528 = 10472
            // becomes under-26 maternity revenue, and nothing goes to ordinary maternity revenue.
            var benefit = Salary(2024, 6, 96000m, 0m);
            benefit.StandardType = StandardowyTypSkladnikaEnum.PrzychZasilekMacSwolnionyArt21Pt148;
            payroll.Payouts.Add((Kowalska, benefit));

            await Calculate(Kowalska);

            Assert.Equal(85528m, (decimal)Income("Przychody_zwolnione.Art21_ust1_pkt148.Zasilki_macierzynskie"));
            Assert.Equal(10472m, (decimal)Income("Zasilki_macierzynskie_26lat.Przychod"));
            Assert.Equal(0m, (decimal)Income("Zasilki_macierzynskie.Przychod"));
        }

        [Fact]
        public async Task TheExemptUnder26ContractContribution_IsCountedAsExemptFromPit()
        {
            // A zero-value payout that carries only a 500 pension contribution; its standard type
            // sends the 500 to Spoleczne_zwPIT rather than Spoleczne_art26.
            var contribution = Salary(2024, 6, 0m, 0m);
            contribution.StandardType = StandardowyTypSkladnikaEnum.ZwolnSkladkEmerytUbPrzekr26Um;
            contribution.PensionContribution = 500m;
            payroll.Payouts.Add((Kowalska, contribution));

            await Calculate(Kowalska);

            Assert.Equal((500m, 0m), ((decimal)Income("Skladki.Spoleczne_zwPIT"), (decimal)Income("Skladki.Spoleczne_art26")));
        }

        /// <summary>
        /// Union fees are negative payout values flagged as fees. The exempt amount is their size,
        /// capped by year: 1000 gives 840 in 2024 and 500 in 2022, while 300 stays 300.
        /// </summary>
        [Theory]
        [InlineData(2024, -1000, 840)]
        [InlineData(2022, -1000, 500)]
        [InlineData(2024, -300, 300)]
        public async Task UnionFees_AreCappedBy840From2023And500Before(int year, int fees, int expected)
        {
            var fee = Salary(year, 3, fees);
            fee.TradeUnionMembershipFee = true;
            payroll.Payouts.Add((Nowak, fee));

            await Calculate(Nowak, year);

            Assert.Equal(expected, (decimal)Income("Przychody_zwolnione.Skladki_czlonkowskie"));
        }

        /// <summary>
        /// Type 0 is read under Naleznosci_stosunek_pracy and the contract type under
        /// Naleznosci_umowy_zlecenia. Revenue is reported in full, but 100 − 250 = −150 is reported
        /// as 0 income.
        /// </summary>
        [Theory]
        [InlineData((StandardowyTypSkladnikaEnum)0, 6000, 250, 5750)]
        [InlineData((StandardowyTypSkladnikaEnum)0, 100, 250, 0)]
        [InlineData(StandardowyTypSkladnikaEnum.PrzychZUmNKsiegaSpWksieg, 3000, 600, 2400)]
        public async Task Income_IsRevenueLessCosts_NeverBelowZero(StandardowyTypSkladnikaEnum standardType, int value, int costs, int income)
        {
            var payout = Salary(2024, 5, value, costs);
            payout.StandardType = standardType;
            payroll.Payouts.Add((Nowak, payout));

            await Calculate(Nowak);

            var part = standardType == 0 ? "Naleznosci_stosunek_pracy" : "Naleznosci_umowy_zlecenia";
            Assert.Equal(value, (decimal)Income(part + ".Przychod"));
            Assert.Equal(income, (decimal)Income(part + ".Dochod"));
        }

        [Fact]
        public async Task ATaxType1PayoutAboveTheInt32Range_IsCountedOnceInRevenue()
        {
            // 3000000000 is above Int32.MaxValue (2147483647). With tax type 1 and the
            // proportional method, revenue must still equal that amount, counted once.
            var payout = Salary(2024, 5, 3000000000m);
            payout.TaxType = 1;
            payout.PropotionalMethod = true;
            payout.StandardType = StandardowyTypSkladnikaEnum.Wynagrodzenie;
            payroll.Payouts.Add((Nowak, payout));

            Assert.True((await Calculate(Nowak)).IsSuccess);

            Assert.Equal(3000000000m, (decimal)Income("Naleznosci_stosunek_pracy.Przychod"));
        }

        [Fact]
        public async Task PitRPayouts_GoToTheirMonthsAndCarryCostsAndAdvanceIntoTheReturn()
        {
            // The payout is marked for PIT-R position 16 and matched by a March PIT-R row; a
            // November row uses position 17. The input keys months as mar, lis and sty, and
            // January shows nothing paid. Costs of 100 + 20 = 120 and the 150 advance go into
            // Dzialalnosc_wykonywana_osob.
            var payout = Salary(2024, 3, 2000m);
            payout.PositionOnPitR = 16;
            payroll.Payouts.Add((Nowak, payout));
            payroll.PitR.Add((Nowak, new PitRPayoutRows { Month = 3, PositionOnPitR = PositionOnPitRType.TaxFreeAmountOrTaxAdvancesPT16, Value = 2000m, Costs = 100m, TaxAdvance = 150m }));
            payroll.PitR.Add((Nowak, new PitRPayoutRows { Month = 11, PositionOnPitR = PositionOnPitRType.TaxFreeAmountOrTaxAdvancesPT17, Value = 700m, Costs = 20m }));

            await Calculate(Nowak);

            var months = calculator.Calls.Last().Input.SelectToken("DeclarationData.PIT_R.Kwoty_wyplacone_podatnikowi");
            Assert.Equal(new[] { 2000m, 2000m, 0m }, new[] { "Kwota_wyplacona", "Kwota_wolna_pkt16", "Kwota_wolna_pkt17" }.Select(k => (decimal)months["mar"][k]));
            Assert.Equal(new[] { 700m, 0m, 700m }, new[] { "Kwota_wyplacona", "Kwota_wolna_pkt16", "Kwota_wolna_pkt17" }.Select(k => (decimal)months["lis"][k]));
            Assert.Equal(0m, (decimal)months["sty"]["Kwota_wyplacona"]);
            Assert.Equal(1, (int)Income("Przychody_zwolnione.PIT_11_PITR"));
            Assert.Equal(120m, (decimal)Income("Dzialalnosc_wykonywana_osob.Koszty"));
            Assert.Equal(150m, (decimal)Income("Dzialalnosc_wykonywana_osob.Podatek"));
        }

        [Theory]
        [InlineData(28, "{}", 0)]   // a version without a builder is refused before anything is sent
        [InlineData(29, "", 1)]     // an empty calculation is not saved
        public async Task AFailedCalculation_SavesNothing(int version, string answer, int calls)
        {
            calculator.Answer = answer;
            payroll.Payouts.Add((Nowak, Salary(2024, 1, 5000m)));

            // Both cases fail and save no DeklNag; the call count shows whether any input reached
            // the calculator.
            var result = await Calculate(Nowak, version: version);

            Assert.True(result.IsFail);
            Assert.Equal(calls, calculator.Calls.Count);
            Assert.Empty(declarations.Saved);
        }
    }
}
