using System;
using System.Linq;
using System.Threading.Tasks;
using CDNHeal;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L1 sign in and sessions: signs in to the stand-in host, reads the operator's SSO hash from the
    /// configuration database, saves the sample's contractors in one session and reads them back by id
    /// in another.
    /// </summary>
    public static class L1
    {
        public static Task<int> Run(IServiceProvider services, string[] args)
        {
            // Exactly one argument is accepted: the path of the sample file.
            if (args.Length != 1)
            {
                return Task.FromResult(Output.Usage("L1 samples/L1.json"));
            }

            var sample = Samples.Load(services, args[0]);
            var application = services.GetRequiredService<IOptimaApplication>();
            Console.WriteLine($"Signed in: {application.IsLoggedIn}, application locked: {application.IsApplicationLocked}");
            Console.WriteLine($"Company: {application.GetCompanyDatabaseName()} (id {application.GetCompanyDatabaseId()}, guid {application.GetCompanyDatabaseGuid()})");
            Console.WriteLine($"Operator id: {application.GetOperatorId()}, SSO hash: {application.GetOperatorSsoHash()}");

            int[] ids;
            using (var session = application.CreateSession())
            {
                var contractors = sample["contractors"].Select(c =>
                {
                    var contractor = session.CreateObject<IKontrahent>();
                    contractor.Nazwa1 = (string)c["Nazwa1"];
                    return contractor;
                }).ToList();
                // One Save writes every contractor created in this session.
                session.Save();
                // The ids are taken after Save and before the session is disposed; the cast throws
                // for objects that are not HostObject.
                ids = contractors.Select(c => ((HostObject)c).ID).ToArray();
            }

            // A separate session shows that the saved names come back by id alone.
            using (var session = application.CreateSession())
            {
                foreach (var id in ids)
                {
                    Console.WriteLine($"Contractor {id}: {session.CreateObject<IKontrahent>(id).Nazwa1}");
                }
            }

            return Task.FromResult(0);
        }
    }
}
