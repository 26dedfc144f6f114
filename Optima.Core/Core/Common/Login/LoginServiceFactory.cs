/*
 * Hands out one login service per license plan. Each service is created on its first request and
 * stored in a concurrent dictionary, so later requests for the same plan reuse that instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using CDNBase;

using Optima.Base.Abstractions.License;
using Optima.Core.Abstractions.Login;

namespace Optima.Core.Common.Login
{
    public class LoginServiceFactory : ILoginServiceFactory
    {
        private readonly IDictionary<LicensePlan, ILoginService> loginServices;

        public ILoginService CreateLoginService(LicensePlan licensePlan)
        {
            // A cached service for this plan is returned as is, so callers share one instance per
            // plan.
            if (loginServices.TryGetValue(licensePlan, out var loginService))
            {
                return loginService;
            }

            // Only the Perpetual and Subscription plans are mapped; any other value throws
            // NotSupportedException before anything is cached.
            ILoginService newLoginService = licensePlan switch
            {
                LicensePlan.Perpetual => new PerpetualLicenseLoginService(),
                LicensePlan.Subscription=> new SubscriptionLicenseLoginService(),
                _ => throw new NotSupportedException($"License plan {licensePlan} is not supported.")
            };

            // The indexer is used, so if two callers race past the lookup, the last instance
            // stored wins the cache slot.
            loginServices[licensePlan] = newLoginService;

            return newLoginService;
        }

        public LoginServiceFactory()
        {
            loginServices = new ConcurrentDictionary<LicensePlan, ILoginService>();
        }
    }
}
