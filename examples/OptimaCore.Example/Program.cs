using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Printing.sPrint.Base.Parameters;
using OptimaCore.Example.Host;

namespace OptimaCore.Example
{
    /// <summary>
    /// The host's part: builds the library's services with AddOptimaCore on the stand-in host and
    /// database, then runs the job named on the command line (class OptimaCore.Example.Jobs.JOB).
    /// Exit code 0 on success, 1 on a failed result, 2 on bad usage.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The job name is upper-cased, so "l11" runs L11. Only a public static
            // Run(IServiceProvider, string[]) counts, and it must return Task<int> for the cast
            // below.
            var run = args.Length == 0 ? null : typeof(Program).Assembly.GetType("OptimaCore.Example.Jobs." + args[0].ToUpperInvariant())
                ?.GetMethod("Run", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IServiceProvider), typeof(string[]) }, null);
            if (run == null)
            {
                Console.Error.WriteLine("Usage: mono OptimaCore.Example.exe <JOB> [args...]   JOB = L1 .. L14 (see README.md)");
                return 2;
            }

            using (var services = BuildServices())
            {
                // Blocks on the job's task. Disposing the provider afterwards also disposes its
                // disposable singletons.
                return ((Task<int>)run.Invoke(null, new object[] { services, args.Skip(1).ToArray() })).GetAwaiter().GetResult();
            }
        }

        public static ServiceProvider BuildServices()
        {
            var settings = ConfigurationManager.AppSettings;
            var company = settings["Company"] ?? "DEMO";
            var credentials = new OptimaCredentials("CDN_KNF_Konfiguracja", "localhost", "CDN_" + company, company, settings["Operator"] ?? "ADMIN", "", "1,2,5");
            var services = new ServiceCollection();
            // Only warnings and above are logged, on single lines, so log output stays apart from
            // the jobs' own lines.
            services.AddLogging(logging => logging.AddSimpleConsole(console => console.SingleLine = true).SetMinimumLevel(LogLevel.Warning));
            services.AddOptimaCore(credentials, options => options
                .UseSignInConfiguration(new HostSignInConfiguration())
                .UsePrinting(printing => printing
                    .WithDynamicParameterHandler<HostDynamicLanguageHandler>()
                    .WithDynamicExpressionHandler<HostDynamicLanguageHandler>()
                    .WithPrintoutEngine<HostPrintoutFactory, SPrintPrintoutParameters>()));

            var path = settings["HostDb"] ?? "hostdb.sqlite";
            // The path is taken relative to the executable's folder, not the working directory. An
            // absolute setting is used as it is.
            services.AddSingleton(new HostDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)));

            // The host's hand-ins (OptimaCore.Example.Host): each stands for the library interfaces it implements.
            foreach (var type in typeof(Program).Assembly.GetTypes().Where(t => t.Namespace == "OptimaCore.Example.Host" && t.IsClass && !t.IsAbstract && t.IsPublic))
            {
                foreach (var contract in type.GetInterfaces().Where(i => i.Assembly == typeof(IOptimaApplication).Assembly))
                {
                    // Each interface gets its own singleton registration, so a type with several
                    // interfaces gets one instance per interface.
                    services.AddSingleton(contract, type);
                }
            }

            return services.BuildServiceProvider();
        }
    }
}
