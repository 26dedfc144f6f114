using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using KSeFClientConfiguration;
using KSeFConnector;
using KSeFConnector.Entity.Enums;
using KSeFTokenStore;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.KSeF.Authentication;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Services;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// The host the KSeF services run on in these tests: the host stand-in signed in to a company of
    /// its own, the services as AddOptimaCore registers them, and the host's SQL database as a
    /// scripted connection (SQL Server cannot run here) that answers each statement from the
    /// test's rows and records what the services wrote. The host's test environment (KSeF test
    /// server, no exchange folder) and certificate password are its own.
    /// </summary>
    internal sealed class KSeFTestHost
    {
        /// <summary>The host's own provider: the password the operator gave for the certificate.</summary>
        private sealed class OperatorPassword : IKSeFCertificatePasswordProvider
        {
            /// <summary>
            /// A fixed password, returned for every thumbprint.
            /// </summary>
            public Task<string> GetKsefCertificatePassword(string thumbprint) => Task.FromResult("haslo");
        }

        private sealed class TestEnvironment : IAppSettingsProvider, IPathProvider
        {
            public bool IsKsefTest() => true;
            public string GetBaseExchangeDirectory() => string.Empty;
            public string GetSafeCompanyFolderName() => string.Empty;
        }

        public sealed class Statement
        {
            public string Sql;
            public Dictionary<string, object> Parameters;
            public object this[string name] => Parameters[name];
        }

        public readonly List<Statement> Executed = new List<Statement>();
        /// <summary>
        /// Newest first, so a test's Answer overrides the defaults the constructor registers.
        /// </summary>
        private readonly List<(string Fragment, Func<Statement, DataTable> Answer)> answers = new List<(string, Func<Statement, DataTable>)>();
        /// <summary>
        /// In-memory rows of CDN.KSeFTokens, filled and emptied by the answers below.
        /// </summary>
        private readonly List<(string Token, int Type, DateTime ValidUntil)> tokens = new List<(string, int, DateTime)>();

        public KSeFTestHost(string nip, AuthenticationMethod method = AuthenticationMethod.KSeFToken)
        {
            Nip = nip;
            // The callback swaps in this host's scripted connections, test environment and
            // certificate password.
            var provider = LibraryServices.Build("KSEF" + nip, services =>
            {
                services.AddSingleton<IOptimaDbConnectionFactory>(new Connections(this));
                services.AddSingleton<IAppSettingsProvider, TestEnvironment>();
                services.AddSingleton<IPathProvider, TestEnvironment>();
                services.AddSingleton<IKSeFCertificatePasswordProvider, OperatorPassword>();
            });
            Application = provider.GetRequiredService<IOptimaApplication>();
            Configuration = provider.GetRequiredService<IOptimaConfiguration>();
            // The stand-in's configuration is one dictionary for every test; the KSeF tests share
            // a collection and write it under its lock.
            lock (HostStore.Configuration)
            {
                // NIP is stored with a hyphen after three digits: "9512345670" becomes
                // "951-2345670".
                Configuration.SetValue("FirmaNIP", nip.Substring(0, 3) + "-" + nip.Substring(3));
                Configuration.SetValue("KSeFTrybPracy", 0);
            }

            // Certificate answers 1, qualified signature 2, and KSeF token 3.
            Answer("Ope_KSeFAuthenticationMethod", _ => Row(("Method", method == AuthenticationMethod.KSeFCertificate ? 1 : method == AuthenticationMethod.QualifiedSignature ? 2 : 3)));
            Answer("FROM CDN.KSeFTokens", s =>
            {
                // The newest row of the asked type wins. A type 2 row counts only while ValidUntil
                // is in the future.
                var row = tokens.LastOrDefault(t => t.Type == (int)s["type"] && (t.Type != 2 || t.ValidUntil > DateTime.Now));
                return row.Token == null ? Empty() : Row(("KFT_Token", row.Token), ("KFT_ValidUntil", row.ValidUntil));
            });
            // Returning null yields an empty table, as an INSERT returns no rows.
            Answer("INSERT INTO CDN.KSeFTokens", s => { tokens.Add(((string)s["token"], (int)s["type"], (DateTime)s["validUntil"])); return null; });
            // Every row of the given type goes, not just the newest.
            Answer("DELETE FROM CDN.KSeFTokens", s => { tokens.RemoveAll(t => t.Type == (int)s["type"]); return null; });
            Answer("FROM [CDN].[Pieczatki]", _ => Row(("StampTaxId", nip), ("StampFullName", "Firma " + nip), ("StampAddressCountryCode", "PL"),
                ("StampAddressCity", "Kraków"), ("SystemCurrency", "PLN")));

            // Resolved from a scope, so scoped services are shared across the calls of one host.
            Services = provider.CreateScope().ServiceProvider;
        }

        public string Nip { get; }
        public IOptimaApplication Application { get; }
        public IOptimaConfiguration Configuration { get; }
        public IServiceProvider Services { get; }

        /// <summary>Rows written to CDN.KSeFTokens, as stored (encrypted).</summary>
        public IEnumerable<(string Token, int Type)> StoredTokens => tokens.Select(t => (t.Token, t.Type));

        /// <summary>The public service of the test environment issues a token for this company.</summary>
        public void SaveIssuedKsefToken() => Services.GetRequiredService<IKSeFTokenService>().AddOrUpdate(KsefServer.For(ConnectionMode.Test).IssueKsefToken(Nip)).Wait();

        /// <summary>
        /// Statements containing the fragment are answered by the function (null: no rows); the
        /// answer given last wins.
        /// </summary>
        public void Answer(string fragment, Func<Statement, DataTable> answer) => answers.Insert(0, (fragment, answer));

        /// <summary>
        /// Plain substring match on the recorded SQL, in execution order.
        /// </summary>
        public IEnumerable<Statement> Statements(string fragment) => Executed.Where(s => s.Sql.Contains(fragment));

        public static DataTable Empty() => new DataTable();

        public static DataTable Row(params (string Name, object Value)[] columns)
        {
            var table = new DataTable();
            foreach (var column in columns)
            {
                // A null value gives an object column, because it has no type to take.
                table.Columns.Add(column.Name, column.Value?.GetType() ?? typeof(object));
            }

            // Null cells are stored as DBNull, as a real reader would return them.
            table.Rows.Add(columns.Select(c => c.Value ?? DBNull.Value).ToArray());
            return table;
        }

        private DataTable Run(DbCommand command)
        {
            var statement = new Statement
            {
                Sql = command.CommandText,
                Parameters = command.Parameters.Cast<DbParameter>().ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value is DBNull ? null : p.Value, StringComparer.OrdinalIgnoreCase)
            };
            // Adding under a lock keeps commands running concurrently from corrupting the list.
            lock (Executed)
            {
                Executed.Add(statement);
            }

            // As SQL Server would: every variable the statement reads needs its parameter.
            var declared = Regex.Matches(statement.Sql, @"DECLARE\s+@(\w+)", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value);
            // The lookbehind skips @@ system variables. Variables the statement DECLAREs need no
            // parameter.
            var missing = Regex.Matches(statement.Sql, @"(?<!@)@(\w+)").Cast<Match>().Select(m => m.Groups[1].Value)
                .Except(statement.Parameters.Keys.Concat(declared), StringComparer.OrdinalIgnoreCase).ToList();
            if (missing.Any())
            {
                // The message follows SQL Server's own wording for an unbound variable.
                throw new InvalidOperationException("Must declare the scalar variable @" + missing[0]);
            }

            // The first match is the most recent Answer. No match, or a null answer, gives an
            // empty table.
            return answers.FirstOrDefault(a => statement.Sql.Contains(a.Fragment)).Answer?.Invoke(statement) ?? Empty();
        }

        private sealed class Connections : IOptimaDbConnectionFactory
        {
            private readonly KSeFTestHost host;
            public Connections(KSeFTestHost host) => this.host = host;
            /// <summary>
            /// Config and company connections both reach the same host, so all statements land in
            /// one log.
            /// </summary>
            public IDbConnection CreateConfigConnection() => new Connection(host);
            public IDbConnection CreateCompanyConnection() => new Connection(host);
        }

        private sealed class Connection : DbConnection
        {
            private readonly KSeFTestHost host;
            private ConnectionState state = ConnectionState.Closed;
            public Connection(KSeFTestHost host) => this.host = host;
            public override string ConnectionString { get; set; }
            public override string Database => "CDN";
            public override string DataSource => "scripted";
            public override string ServerVersion => "0";
            public override ConnectionState State => state;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() => state = ConnectionState.Closed;
            public override void Open() => state = ConnectionState.Open;
            /// <summary>
            /// Commit and Rollback do nothing. Statements stay recorded even when the services roll
            /// back.
            /// </summary>
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new Transaction(this);
            protected override DbCommand CreateDbCommand() => new Command(host) { Connection = this };
        }

        private sealed class Transaction : DbTransaction
        {
            private readonly DbConnection connection;
            public Transaction(DbConnection connection) => this.connection = connection;
            public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;
            protected override DbConnection DbConnection => connection;
            public override void Commit() { }
            public override void Rollback() { }
        }

        private sealed class Command : DbCommand
        {
            private readonly KSeFTestHost host;
            /// <summary>
            /// The SqlCommand is used only for its parameter collection. That collection accepts
            /// only SqlParameter, hence CreateDbParameter.
            /// </summary>
            private readonly SqlCommand parameters = new SqlCommand();
            public Command(KSeFTestHost host) => this.host = host;
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => parameters.Parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() => new SqlParameter();
            /// <summary>
            /// Always reports one affected row.
            /// </summary>
            public override int ExecuteNonQuery() { host.Run(this); return 1; }
            /// <summary>
            /// First column of the first row, or null when there are no rows.
            /// </summary>
            public override object ExecuteScalar() { var table = host.Run(this); return table.Rows.Count > 0 ? table.Rows[0][0] : null; }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => host.Run(this).CreateDataReader();
        }
    }

    [Collection("KSeF")]
    public class KSeFLoginTests
    {
        [Fact]
        public async Task TheOperatorsKsefToken_IsStoredEncryptedAndReadBack()
        {
            var host = new KSeFTestHost("5260250274");
            var tokens = host.Services.GetRequiredService<IKSeFTokenService>();

            // A token the operator types in. The service stores it as type 3.
            await tokens.AddOrUpdate("20261213-EC-1|nip-5260250274|secret");

            var stored = Assert.Single(host.StoredTokens);
            Assert.Equal(3, stored.Type);
            // The plain secret must not appear in the stored row.
            Assert.DoesNotContain("secret", stored.Token);
            Assert.Equal("20261213-EC-1|nip-5260250274|secret", await tokens.GetKSeFToken());

            await tokens.DeleteAll();
            Assert.Null(await tokens.GetKSeFToken());
        }

        [Fact]
        public async Task TokenLogin_SignsInAtTheServiceAndKeepsTheRefreshToken()
        {
            var host = new KSeFTestHost("7740001454");
            // Login needs a saved KSeF token before IsAuthenticated can sign in.
            host.SaveIssuedKsefToken();

            var result = await host.Services.GetRequiredService<IKSeFAuthenticationService>().IsAuthenticated();

            Assert.True(result.IsSuccess);
            Assert.Contains(host.StoredTokens, t => t.Type == 2);
        }

        [Theory]
        [InlineData(AuthenticationMethod.KSeFToken, "There is no KSeF token saved")]
        [InlineData(AuthenticationMethod.KSeFCertificate, "configured to authenticate in KSeF with certificate")]
        [InlineData(AuthenticationMethod.QualifiedSignature, "Certificate with thumbprint 'C0FFEE' not found")]
        public async Task Login_PicksTheAuthenticatorOfTheOperatorsMethod(AuthenticationMethod method, string refusal)
        {
            var host = new KSeFTestHost("1130000018", method);
            // Every row gets this thumbprint. Only qualified signature is expected to look it up
            // and fail on C0FFEE.
            host.Answer("Ope_KSeFCertificateThumbprint", _ => KSeFTestHost.Row(("Thumbprint", "C0FFEE")));
            var configuration = await host.Services.GetRequiredService<KSeFConfigurationProvision.IConfigurationProvider>().GetConfiguration();
            var client = new Client(new ClientParameters { ContextIdentifierValue = host.Nip, ConnectionMode = ConnectionMode.Test });

            var error = await Assert.ThrowsAsync<IncorrectKsefConfigurationException>(
                () => host.Services.GetRequiredService<IClientConfigurator>().Configure(client, configuration));

            // The method comes from the Ope_KSeFAuthenticationMethod answer set in the
            // constructor.
            Assert.Equal(method, configuration.AuthenticationMethod);
            Assert.Contains(refusal, error.Message);
        }
    }
}
