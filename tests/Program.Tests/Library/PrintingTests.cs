using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Mono.Data.Sqlite;
using Optima.Base.Abstractions.Database;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Printing;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Abstractions.Services;
using Optima.Printing.Cascade;
using Optima.Printing.Cascade.Parameters;
using Optima.Printing.Cascade.Services;
using Optima.Printing.DevicePrinting;
using Optima.Printing.Enums;
using Optima.Printing.Parameters;
using Optima.Printing.Printouts;
using Optima.Printing.sPrint.Base;
using Optima.Printing.sPrint.Base.Document;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Results;
using Optima.Utils;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Program.Tests.Library
{
    public class PrintingTests : IDisposable
    {
        private const int Cascade = 1, PageA = 2, PageB = 3;
        private readonly HostDb db = new HostDb();
        private readonly TestHandler handler = new TestHandler();
        private readonly ServiceProvider provider;

        public PrintingTests()
        {
            db.Execute("CREATE TABLE Wydruki (Wdr_ID INTEGER, Wdr_Standardowy INTEGER, Wdr_Parametry TEXT, Wdr_Definicja TEXT, Wdr_Kompresja INTEGER, Wdr_Typ INTEGER, Wdr_IgnorujFiltrApp INTEGER, Wdr_IgnorujKluczApp INTEGER)");
            db.Execute("CREATE TABLE Dokumenty (Id INTEGER, Numer TEXT, Kwota REAL, Typ INTEGER)");
            db.Execute("INSERT INTO Dokumenty VALUES (1, 'FV/1', 50, 1), (2, 'FV/2', 150, 2), (3, 'FV/3', 200, 1), (4, 'FV/4', 5, 1), (5, 'FV/5', 300, 1)");
            // The sub-printout definitions only need to exist; PagePrintoutFactory never reads
            // their contents.
            StoreDefinition(PageA, PrintoutEngineType.sPrint, "");
            StoreDefinition(PageB, PrintoutEngineType.sPrint, "");
            // Filters is static and shared by every PagePrintout. xUnit builds the class anew for
            // each test, so clearing it here gives each test its own record.
            PagePrintout.Filters.Clear();

            var services = new ServiceCollection()
                .AddLogging()
                .AddSingleton(handler)
                .AddOptimaCore(new OptimaCredentials("KONFIG", "serwer", "FIRMA", "Firma", "ADMIN", "", "1"), options => options
                    .UsePrinting(printing => printing
                        .WithDynamicParameterHandler<TestHandler>()
                        .WithDynamicExpressionHandler<TestHandler>()
                        .WithPrintoutEngine<PagePrintoutFactory, SPrintPrintoutParameters>()));
            // Registered last so it wins over any IDbConnectionFactory that AddOptimaCore
            // registers, since the container resolves the latest registration.
            provider = services.AddSingleton<IDbConnectionFactory>(db).BuildServiceProvider();
        }

        public void Dispose()
        {
            provider.Dispose();
            db.Dispose();
        }

        [Fact]
        public async Task CascadePrintout_PrintsTheSubPrintoutsOfTheRowsMeetingTheirConditionsIntoOnePdf()
        {
            StoreCascade("SELECT Id, Numer, Kwota, Typ FROM Dokumenty WHERE Kwota >= @Prog ORDER BY Numer", false, false, "Typ = 1", "Kwota > 100");
            var variables = new Dictionary<string, DynamicVariable> { ["PROG"] = new DynamicVariable("Prog", 10, DynamicVariableValueType.Integer) };

            using (var printout = await CreateCascade(variables))
            {
                printout.SetFilter("Numer <> 'FV/3'");
                printout.SetSorting("Id DESC");
                var result = await printout.CreateStreamAsync(PrintoutFileFormat.Pdf);

                Assert.True(result.IsSuccess);
                // Rows with Kwota >= 10, minus FV/3, in Id DESC order are 5, 2 and 1. Row 5 (Typ
                // 1, Kwota 300) meets both conditions and gives 100 + 50 + 2 = 152, then 153. Row
                // 2 meets only Kwota > 100 and gives 123. Row 1 meets only Typ = 1 and gives 112.
                // FV/4 already falls out on the recordset's own Kwota >= @Prog.
                using (var merged = PdfReader.Open(result.Value, PdfDocumentOpenMode.Import))
                {
                    // A page's width tells its row and definition: 100 + 10 * Id + definition id.
                    Assert.Equal(new[] { 152, 153, 123, 112 }, merged.Pages.Cast<PdfPage>().Select(page => (int)page.Width.Point));
                }
                var query = DataQuery();
                // In the cascade the definition's WHERE comes first and the application filter
                // follows, while the application sorting leads the ORDER BY. TOP 100 PERCENT is
                // what lets SQL Server accept an ORDER BY inside the BaseData CTE.
                Assert.Contains("SELECT TOP 100 PERCENT Id, Numer, Kwota, Typ FROM Dokumenty WHERE (Kwota >= @Prog) AND (Numer <> 'FV/3') ORDER BY Id DESC, Numer", query);
                Assert.Contains("(CASE WHEN Typ = 1 THEN 1 ELSE 0 END) AS __ConditionResult_0, (CASE WHEN Kwota > 100 THEN 1 ELSE 0 END) AS __ConditionResult_1 FROM BaseData", query);
                Assert.Equal(new[] { "Numer <> 'FV/3'" }, PagePrintout.Filters.Distinct());
            }
        }

        [Theory]
        [InlineData("SELECT Id FROM Dokumenty", false, false, "WITH BaseData AS ( SELECT TOP 100 PERCENT Id FROM Dokumenty WHERE Typ = 1 ORDER BY Kwota DESC ) SELECT *, (CASE WHEN 1=1 THEN 1 ELSE 0 END) AS __ConditionResult_0 FROM BaseData")]
        [InlineData("SELECT Id FROM Dokumenty WHERE Id > 1 ORDER BY Numer, Kwota", false, false, "SELECT TOP 100 PERCENT Id FROM Dokumenty WHERE (Id > 1) AND (Typ = 1) ORDER BY Kwota DESC, Numer )")]
        [InlineData("SELECT Id FROM Dokumenty WHERE Id > 1 ORDER BY Numer", true, true, "SELECT TOP 100 PERCENT Id FROM Dokumenty WHERE Id > 1 ORDER BY Numer )")]
        public async Task CascadePrintout_RewritesTheRecordsetQuery(string dataQuery, bool ignoreFilter, bool ignoreSorting, string expected)
        {
            StoreCascade(dataQuery, ignoreFilter, ignoreSorting, "");

            using (var printout = await CreateCascade(new Dictionary<string, DynamicVariable>()))
            {
                printout.SetFilter("Typ = 1");
                printout.SetSorting("Kwota DESC");
                await printout.CreateStreamAsync(PrintoutFileFormat.Pdf);

                Assert.Contains(expected, DataQuery());
            }
        }

        [Fact]
        public async Task CascadePrintout_QuotesTheRowValuesPutIntoTheSubPrintoutFilter()
        {
            db.Execute("INSERT INTO Dokumenty VALUES (6, 'FV''6', 10, 3)");
            StoreCascade("SELECT Id, Numer FROM Dokumenty WHERE Typ = 3", true, false, "1=1");

            using (var printout = await CreateCascade(new Dictionary<string, DynamicVariable>()))
            {
                printout.SetFilter("Numer = '@Numer'");
                await printout.CreateStreamAsync(PrintoutFileFormat.Pdf);

                // The row's apostrophe is doubled when @Numer is replaced, so the filter keeps one
                // literal. The recordset ignores the application filter, yet the sub-printouts
                // still receive it.
                Assert.Equal(new[] { "Numer = 'FV''6'" }, PagePrintout.Filters.Distinct());
            }
        }

        [Fact]
        public async Task CascadePrintout_KeepsTheDefinitionsOrConditionApartFromTheApplicationFilter()
        {
            StoreCascade("SELECT Id FROM Dokumenty WHERE Typ = 1 OR Typ = 2", false, false, "1=1");

            using (var printout = await CreateCascade(new Dictionary<string, DynamicVariable>()))
            {
                printout.SetFilter("Id > 3");
                var result = await printout.CreateStreamAsync(PrintoutFileFormat.Pdf);

                using (var merged = PdfReader.Open(result.Value, PdfDocumentOpenMode.Import))
                {
                    // The application filter is ANDed with the parenthesized definition condition.
                    // Only rows 4 and 5 (Typ 1, Id > 3) remain, giving 100 + 40 + 2 = 142 and 152.
                    // Without the parentheses Typ = 1 would bypass Id > 3, and rows 1 and 3 would
                    // print too.
                    Assert.Equal(new[] { 142, 152 }, merged.Pages.Cast<PdfPage>().Select(page => (int)page.Width.Point));
                }
            }
        }

        [Fact]
        public async Task CascadePrintout_NumbersTheConditionColumnsOfTheNonBlankConditionsOnly()
        {
            StoreCascade("SELECT Id FROM Dokumenty", false, false, "Id = 1", " ", "Id = 2");

            using (var printout = await CreateCascade(new Dictionary<string, DynamicVariable>()))
            {
                var result = await printout.CreateStreamAsync(PrintoutFileFormat.Pdf);

                // The blank second condition gets no column, so the numbering stays contiguous.
                // Both Id = 1 and Id = 2 still print, one page each.
                Assert.Contains("(CASE WHEN Id = 1 THEN 1 ELSE 0 END) AS __ConditionResult_0, (CASE WHEN Id = 2 THEN 1 ELSE 0 END) AS __ConditionResult_1 FROM", DataQuery());
                Assert.Equal(2, PdfReader.Open(result.Value, PdfDocumentOpenMode.Import).PageCount);
            }
        }

        [Fact]
        public async Task CascadePrintout_FailsWhenNoRowMeetsAnyCondition()
        {
            StoreCascade("SELECT Id FROM Dokumenty", false, false, "Id > 99");

            using (var printout = await CreateCascade(new Dictionary<string, DynamicVariable>()))
            {
                var result = await printout.CreateStreamAsync(PrintoutFileFormat.Pdf);

                Assert.True(result.IsFail);
                // After a failed stream, export throws InvalidOperationException rather than
                // returning a failed result.
                Assert.Throws<InvalidOperationException>(() => printout.ExportToFileAsync(PrintoutFileFormat.Rtf, "x.rtf").GetAwaiter().GetResult());
            }
        }

        [Theory]
        [InlineData(PrintoutEngineType.sPrint, false, "A\u0001\u0001B", new byte[] { 65, 1, 1, 66 })]
        [InlineData(PrintoutEngineType.Crystal, false, "A\u0001\u0001B\u0001\u0002\u0105", new byte[] { 65, 0, 66, 1, 0xb9 })]
        [InlineData(PrintoutEngineType.sPrint, true, null, new byte[] { 0, 1, 2, 0x9a, 255 })]
        public async Task DataLoader_DecodesTheStoredDefinition(PrintoutEngineType engine, bool compressed, string stored, byte[] expected)
        {
            StoreDefinition(7, engine, stored ?? Escape(Gzip(expected)), compressed);

            var data = await provider.GetRequiredService<IPrintoutDataLoader>().Load(new PrintoutDefinitionInfo(PrintoutDefinitionType.User, 7));

            Assert.Equal(expected, data.PrintoutDefinitionBytes);
            Assert.Equal(engine, data.PrintoutEngineType);
        }

        [Theory]
        [InlineData("A\u0001\u0003B")]
        [InlineData("A\u0001")]
        public async Task DataLoader_RejectsABrokenEscape(string stored)
        {
            StoreDefinition(8, PrintoutEngineType.Crystal, stored);

            await Assert.ThrowsAnyAsync<Exception>(() => provider.GetRequiredService<IPrintoutDataLoader>().Load(new PrintoutDefinitionInfo(PrintoutDefinitionType.User, 8)));
        }

        [Theory]
        // The stored parameter string wins over the definition's value.
        [InlineData("@PAR ?@S20|NAZWA|Nazwa:'zapisana'@? PAR@", false, null, "zapisana")]
        // A dynamic variable wins over the definition's value and hides the parameter.
        [InlineData("", true, null, "zmienna")]
        // A value kept in the registry wins over the value expression.
        [InlineData("@PAR ?@S20|NAZWA|Nazwa:REG={??KOD & '-1'}@? PAR@", false, "z rejestru", "z rejestru")]
        // With nothing kept, the expression is computed from the other parameters.
        [InlineData("@PAR ?@S20|NAZWA|Nazwa:REG={??KOD & '-1'}@? PAR@", false, null, "K7-1")]
        public void PrintoutParameters_TakeTheirValueByPrecedence(string stored, bool variable, string registry, string expected)
        {
            // A null entry stands for no value kept in the registry.
            handler.Registry["NAZWA"] = registry;
            var variables = new Dictionary<string, DynamicVariable>();
            if (variable)
            {
                variables["NAZWA"] = new DynamicVariable("NAZWA", "zmienna", DynamicVariableValueType.String);
            }

            using (var printout = CreateSPrint("SELECT 1", variables, stored))
            {
                var parameters = printout.Parameters;

                Assert.Equal(expected, parameters["NAZWA"].Value);
                Assert.Equal("K7", parameters["KOD"].Value);
                Assert.Equal(variable, !printout.MissingParameters.ContainsKey("NAZWA"));
            }
        }

        [Theory]
        [InlineData("SELECT a FROM T", "x=1", "", false, "SELECT a FROM T WHERE (x=1)")]
        [InlineData("SELECT a FROM T WHERE b=2 ORDER BY a", "x=1", "c DESC", false, "SELECT a FROM T WHERE  (x=1) AND (b=2)  ORDER BY c DESC")]
        [InlineData("SELECT a FROM T WHERE b=2 ORDER BY a", "x=1", "", true, "SELECT a FROM T WHERE  (x=1)  ORDER BY a")]
        [InlineData("SELECT a FROM (SELECT a FROM T WHERE z=1) q GROUP BY a", "", "", false, "SELECT a FROM (SELECT a FROM T WHERE z=1) q WHERE (1=1)  GROUP BY a")]
        [InlineData("SELECT ' WHERE ' AS a FROM T\r\nWHERE b=2", "x=1", "", false, "SELECT ' WHERE ' AS a FROM T\r\nWHERE  (x=1) AND (b=2)")]
        [InlineData("EXEC CDN.Raport", "x=1", "c", false, "EXEC CDN.Raport")]
        [InlineData("SELECT 'cal \" ' AS a FROM T WHERE b=2 ORDER BY a", "x=1", "", false, "SELECT 'cal \" ' AS a FROM T WHERE  (x=1) AND (b=2)  ORDER BY a")]
        [InlineData("SELECT 'cal \" ' AS a FROM T GROUP BY a", "x=1", "", false, "SELECT 'cal \" ' AS a FROM T WHERE (x=1)  GROUP BY a")]
        public void SPrintPrintout_PutsTheApplicationFilterAndSortingIntoTheQuery(string query, string filter, string sorting, bool overwrite, string expected)
        {
            using (var printout = CreateSPrint(query, new Dictionary<string, DynamicVariable>(), ""))
            {
                printout.SetFilter(filter, overwrite);
                printout.SetSorting(sorting);

                Assert.Equal(expected, printout.Query);
            }
        }

        [Fact]
        public void SPrintPrintout_KeepsTheDefinitionQueryWhenItIgnoresTheApplicationFilterAndSorting()
        {
            using (var printout = CreateSPrint("SELECT a FROM T WHERE b=2 ORDER BY a", new Dictionary<string, DynamicVariable>(), "", ignoreApplication: true))
            {
                printout.SetFilter("x=1");
                printout.SetSorting("c");

                // With the application filter and sorting ignored, the filter slot still gets
                // (1=1) and the definition's ORDER BY stays.
                Assert.Equal("SELECT a FROM T WHERE  (1=1) AND (b=2)  ORDER BY a", printout.Query);
            }
        }

        private async Task<IPrintout> CreateCascade(IDictionary<string, DynamicVariable> variables)
        {
            var parameters = new CascadePrintoutParameters(null, new PrintoutDefinitionInfo(PrintoutDefinitionType.User, Cascade), variables);
            return await provider.CreateScope().ServiceProvider.GetRequiredService<IGeneralPrintoutFactory>().CreatePrintout(parameters);
        }

        private TestSPrintPrintout CreateSPrint(string query, IDictionary<string, DynamicVariable> variables, string stored, bool ignoreApplication = false)
        {
            var parameters = new SPrintPrintoutParameters(null, new PrintoutDefinitionInfo(PrintoutDefinitionType.User, PageA), null, variables);
            // Built directly, so the stored parameter string and the ignore flags go in without
            // the loader.
            var data = new PrintoutData { Id = PageA, PrintoutDefinitionType = PrintoutDefinitionType.User, Parameters = stored, IgnoreApplicationFilter = ignoreApplication, IgnoreApplicationSorting = ignoreApplication };
            // The definition's own values, which have the lowest precedence for NAZWA.
            var documentParameters = new[] { SPrintDocumentParameter.FromString("NAZWA", "z definicji"), SPrintDocumentParameter.FromString("KOD", "K7") };
            return new TestSPrintPrintout(parameters, data, provider.GetRequiredService<IDynamicLanguageFactory>(), new DataProvider(query, documentParameters));
        }

        private void StoreCascade(string dataQuery, bool ignoreFilter, bool ignoreSorting, params string[] conditions)
        {
            // Sub-printouts alternate between PageA and PageB by position, blank conditions
            // included. Condition 0 prints at +2 and condition 1 at +3.
            var printouts = conditions.Select((condition, index) => new CascadeSubPrintoutDto("P" + index, condition, new PrintoutDefinitionInfo(PrintoutDefinitionType.User, index % 2 == 0 ? PageA : PageB))).ToList();
            var definition = new CascadePrintoutDefinitionDto(new[] { new CascadePrintoutRecordsetDto("Dokumenty", dataQuery, ignoreFilter, ignoreSorting, printouts) }).Serialize();
            // Stored the way the host keeps a compressed definition: code page 1250 text, gzipped,
            // then escaped.
            StoreDefinition(Cascade, PrintoutEngineType.Cascade, Escape(Gzip(Encoding.GetEncoding(1250).GetBytes(definition))), true);
        }

        private void StoreDefinition(int id, PrintoutEngineType engine, string definition, bool compressed = false)
        {
            // Deleting first lets a test replace a definition the constructor stored, and keeps
            // one row per Wdr_ID for the loader.
            db.Execute("DELETE FROM Wydruki WHERE Wdr_ID = @id", new { id });
            db.Execute("INSERT INTO Wydruki VALUES (@id, 0, '', @definition, @compressed, @engine, 0, 0)", new { id, definition, compressed = compressed ? 1 : 0, engine = (int)engine });
        }

        private static byte[] Gzip(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                // ToArray runs after the GZipStream is disposed, which flushes the final block.
                // MemoryStream.ToArray still works after the stream is closed.
                return output.ToArray();
            }
        }

        /// <summary>The host's escape for stored definitions: 0 as 1,1 and 1 as 1,2, read as code page 1250.</summary>
        private static string Escape(byte[] data)
        {
            var escaped = data.SelectMany(b => b == 0 ? new byte[] { 1, 1 } : b == 1 ? new byte[] { 1, 2 } : new[] { b }).ToArray();
            return Encoding.GetEncoding(1250).GetString(escaped);
        }

        private string DataQuery()
        {
            // Single requires each test to send exactly one command mentioning BaseData. Runs of
            // whitespace collapse to one space, so the expected strings need no line breaks.
            return Regex.Replace(db.Queries.Single(query => query.Contains("BaseData")), @"\s+", " ");
        }

        /// <summary>
        /// The host's SQL Server databases on SQLite (Mono's Mono.Data.Sqlite over the system
        /// libsqlite3): commands run as the code writes them, adapted to SQLite as the stand-in
        /// (stubs/HostDb) adapts them. Queries keeps each command as the code sent it.
        /// </summary>
        private sealed class HostDb : IDbConnectionFactory, IDisposable
        {
            /// <summary>
            /// A file rather than an in-memory database, so each new connection sees the same
            /// tables. The GUID keeps tests apart.
            /// </summary>
            private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

            public List<string> Queries { get; } = new List<string>();

            public Task<IDbConnection> CreateCompanyConnection() => Task.FromResult<IDbConnection>(new TSqlConnection(this));

            public Task<IDbConnection> CreateConfigConnection() => Task.FromResult<IDbConnection>(new TSqlConnection(this));

            public void Execute(string sql, object parameters = null)
            {
                using (var connection = new TSqlConnection(this))
                {
                    connection.Execute(sql, parameters);
                }
            }

            public void Dispose() => File.Delete(path);

            private sealed class TSqlConnection : DbConnection
            {
                private readonly HostDb db;
                private readonly SqliteConnection inner;

                public TSqlConnection(HostDb db)
                {
                    this.db = db;
                    inner = new SqliteConnection("Data Source=" + db.path + ";Version=3");
                }

                public override string ConnectionString { get => inner.ConnectionString; set => inner.ConnectionString = value; }
                public override string Database => inner.Database;
                public override string DataSource => inner.DataSource;
                public override string ServerVersion => inner.ServerVersion;
                public override ConnectionState State => inner.State;
                public override void ChangeDatabase(string databaseName) => inner.ChangeDatabase(databaseName);
                public override void Close() => inner.Close();
                public override void Open() => inner.Open();
                protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction(isolationLevel);
                protected override DbCommand CreateDbCommand() => new TSqlCommand(db, inner.CreateCommand());

                protected override void Dispose(bool disposing)
                {
                    inner.Dispose();
                    base.Dispose(disposing);
                }
            }

            private sealed class TSqlCommand : DbCommand
            {
                private readonly HostDb db;
                private readonly DbCommand inner;

                public TSqlCommand(HostDb db, DbCommand inner)
                {
                    this.db = db;
                    this.inner = inner;
                }

                public override string CommandText
                {
                    get => inner.CommandText;
                    set
                    {
                        // The text is recorded before adaptation, so asserts see the T-SQL the
                        // code built. The getter returns the adapted text.
                        db.Queries.Add(value);
                        inner.CommandText = HostDatabase.Adapt(value);
                    }
                }

                public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
                public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
                public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
                public override bool DesignTimeVisible { get; set; }
                /// <summary>
                /// Assigning a connection has no effect; the command stays on the SQLite connection
                /// that created it.
                /// </summary>
                protected override DbConnection DbConnection { get => inner.Connection; set { } }
                protected override DbParameterCollection DbParameterCollection => inner.Parameters;
                protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = value; }
                public override void Cancel() => inner.Cancel();
                public override int ExecuteNonQuery() => inner.ExecuteNonQuery();
                public override object ExecuteScalar() => inner.ExecuteScalar();
                public override void Prepare() => inner.Prepare();
                protected override DbParameter CreateDbParameter() => inner.CreateParameter();
                protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => inner.ExecuteReader(behavior);

                protected override void Dispose(bool disposing)
                {
                    inner.Dispose();
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>The engine of the sub-printouts: one blank PDF page, 100 + 10 * row Id + definition id points wide.</summary>
        private sealed class PagePrintoutFactory : PrintoutFactoryBase<SPrintPrintoutParameters>
        {
            protected override IPrintout CreatePrintoutCore(SPrintPrintoutParameters parameters, PrintoutData printoutData)
            {
                // The row's Id arrives as the "ID" dynamic variable. Convert.ToInt32 accepts
                // whichever boxed integer type the reader returned.
                return new PagePrintout(100 + 10 * Convert.ToInt32(parameters.DynamicVariables["ID"].Value) + printoutData.Id);
            }
        }

        private sealed class PagePrintout : IPrintout
        {
            private readonly int width;

            public PagePrintout(int width)
            {
                this.width = width;
            }

            public static List<string> Filters { get; } = new List<string>();
            public IReadOnlyCollection<PrintoutFileFormat> PossibleOutputFileTypes => new[] { PrintoutFileFormat.Pdf };
            public IDictionary<string, DynamicParameter> MissingParameters { get; } = new Dictionary<string, DynamicParameter>();

            public Task<Result<Stream>> CreateStreamAsync(PrintoutFileFormat printoutFileType, CancellationToken cancellationToken = default)
            {
                var stream = new MemoryStream();
                using (var document = new PdfDocument())
                {
                    document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(width);
                    // Passing false keeps the stream open so it can be rewound and returned.
                    document.Save(stream, false);
                }
                // Rewound so PdfReader starts at the first byte.
                stream.Position = 0;
                return Task.FromResult(Result.Ok((Stream)stream));
            }

            public Task<Result> ExportToFileAsync(PrintoutFileFormat printoutFileType, string outputFile, CancellationToken cancellationToken = default) => throw new NotSupportedException();
            public Task<Result> PrintToDeviceAsync(DevicePrintingSettings settings, CancellationToken cancellationToken = default) => throw new NotSupportedException();
            public void ProvideMissingParameters(IDictionary<string, DynamicParameter> providedParameters) { }
            /// <summary>
            /// Every call is recorded, one per sub-printout created, which is why asserts take
            /// Distinct.
            /// </summary>
            public void SetFilter(string filter, bool overwriteDefinitionFilter = false) => Filters.Add(filter);
            public void SetSorting(string sorting, bool overwriteDefinitionSorting = false) { }
            public void Dispose() { }
        }

        private sealed class TestSPrintPrintout : SPrintPrintout
        {
            private readonly ISPrintDataProvider dataProvider;

            public TestSPrintPrintout(SPrintPrintoutParameters parameters, PrintoutData data, IDynamicLanguageFactory factory, ISPrintDataProvider dataProvider)
                : base(parameters, data, factory, NullLogger<SPrintPrintout>.Instance)
            {
                this.dataProvider = dataProvider;
            }

            /// <summary>
            /// Exposes the protected query and parameter builders. The output overrides throw
            /// because these tests never render.
            /// </summary>
            public string Query => GetPrintoutQuery();
            public IDictionary<string, DynamicParameter> Parameters => GetCompleteDynamicParameters();
            protected override ISPrintDataProvider CreateDataProvider() => dataProvider;
            protected override Task<Result<Stream>> CreateStreamAsyncCore(PrintoutFileFormat printoutFileType, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default) => throw new NotSupportedException();
            protected override Task<Result> ExportToFileAsyncCore(PrintoutFileFormat printoutFileType, string outputFile, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default) => throw new NotSupportedException();
            protected override Task<Result> PrintToDeviceAsyncCore(DevicePrintingSettings settings, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default) => throw new NotSupportedException();
        }

        private sealed class DataProvider : ISPrintDataProvider
        {
            private readonly string query;
            private readonly IEnumerable<SPrintDocumentParameter> parameters;

            public DataProvider(string query, IEnumerable<SPrintDocumentParameter> parameters)
            {
                this.query = query;
                this.parameters = parameters;
            }

            public Task<IEnumerable<SPrintDocumentParameter>> GetParameters() => Task.FromResult(parameters);
            public Task<string> GetSqlQuery() => Task.FromResult(query);
        }
    }
}
