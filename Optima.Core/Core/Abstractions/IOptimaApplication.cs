/*
 * Holds a host Application and its ILogin behind a disposable interface. It offers several ways to
 * sign in: by credentials, by domain, by operator authorization, or by changing company. It also
 * creates sessions, locks and unlocks the application, and answers questions about the current
 * operator and the company database.
 */
using CDNBase;

namespace Optima.Core.Abstractions
{
    public interface IOptimaApplication : IDisposable
    {
        Application Application { get; }
        ILogin Login { get; }

        bool IsLoggedIn { get; }
        
        bool IsApplicationLocked { get; }

        IOptimaSession CreateSession();
        void SignIn();
        void DomainSignIn(bool noFirmLogin = false);
        void AuthorizeOperator();
        void ChangeCompany(string companyName, byte[] modules);
        void ProvideLogin(ILogin login);
        void LockApplication(int applicationLock);
        void UnlockApplication();
        int GetOperatorId();
        string GetOperatorSsoHash();
        int GetCompanyDatabaseId();
        string GetCompanyDatabaseName();
        Guid GetCompanyDatabaseGuid();
        bool IsCivOn();
    }
}
