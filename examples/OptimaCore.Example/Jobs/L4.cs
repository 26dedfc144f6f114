using System;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using KSeFConnector;
using KSeFConnector.Entity.Enums;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Optima.Core;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Services;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L4, KSeF login and token store: the operator's KSeF token is stored (encrypted) and read back,
    /// then the library signs in at the service with the operator's method and keeps the refresh token.
    /// </summary>
    public static class L4
    {
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L4 samples/L4.json");
            }

            using (var scope = services.CreateScope())
            {
                var provider = scope.ServiceProvider;
                var (_, token) = await Company(provider, args[0]);
                var operatorId = provider.GetRequiredService<IOptimaApplication>().Login.OperatorID;
                using (var connection = provider.GetRequiredService<HostDatabase>().OpenConnection())
                {
                    var stored = connection.QuerySingle<string>("SELECT KFT_Token FROM CDN.KSeFTokens WHERE KFT_Type = 3 AND KFT_OpeId = @operatorId", new { operatorId });
                    Console.WriteLine($"KSeF token stored for operator {operatorId}: {stored.Substring(0, Math.Min(24, stored.Length))}... (encrypted: {!stored.Contains(token)})");
                }

                Console.WriteLine($"KSeF token read back: {await provider.GetRequiredService<IKSeFTokenService>().GetKSeFToken() == token}");
                var login = await provider.GetRequiredService<IKSeFAuthenticationService>().IsAuthenticated();
                var code = Output.Print(login, login.IsSuccess ? "Signed in at KSeF." : null);
                using (var connection = provider.GetRequiredService<HostDatabase>().OpenConnection())
                {
                    var refresh = connection.Query<DateTime>("SELECT KFT_ValidUntil FROM CDN.KSeFTokens WHERE KFT_Type = 2 AND KFT_OpeId = @operatorId", new { operatorId }).ToList();
                    Console.WriteLine(refresh.Any() ? $"Refresh token kept, valid until {refresh.Max():yyyy-MM-dd HH:mm}." : "No refresh token kept.");
                }

                return code;
            }
        }

        /// <summary>
        /// The company of a KSeF sample on the stand-in host: the sample's configuration (the
        /// company's NIP, FirmaNIP, and KSeF work mode) and tables, the operator's authentication
        /// method, and the KSeF token the service's portal generates for the company the sample names
        /// (the stand-in service runs in this process: its tokens and sessions live as long as the
        /// run, so the refresh tokens of an earlier run are dropped). Gives the sample and the token.
        /// </summary>
        internal static async Task<(JObject Sample, string Token)> Company(IServiceProvider services, string path)
        {
            var sample = Samples.Load(services, path);
            var nip = (string)sample["configuration"]["FirmaNIP"];
            var operatorId = services.GetRequiredService<IOptimaApplication>().Login.OperatorID;
            var database = services.GetRequiredService<HostDatabase>();
            database.Execute("INSERT OR IGNORE INTO CDN.Operatorzy (Ope_OpeId) VALUES (@p0)", operatorId);
            database.Execute("UPDATE CDN.Operatorzy SET Ope_KSeFAuthenticationMethod = @p0 WHERE Ope_OpeId = @p1", (int?)sample["operator"]?["ksefAuthenticationMethod"], operatorId);

            var mode = services.GetRequiredService<IAppSettingsProvider>().IsKsefTest() ? ConnectionMode.Test : ConnectionMode.Production;
            var token = KsefServer.For(mode).IssueKsefToken(((string)sample["operator"]?["ksefTokenOf"] ?? nip).Replace("-", ""));
            await services.GetRequiredService<IKSeFTokenService>().AddOrUpdate(token);
            await services.GetRequiredService<IKSeFAuthenticationService>().ClearRefreshTokens();
            return (sample, token);
        }
    }
}
