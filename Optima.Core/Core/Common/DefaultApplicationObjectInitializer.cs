/*
 * Builds the COM Application object for the configuration database named in the credentials
 * container, applies a Polish UI culture, and locks the application before returning it. Any
 * failure along the way is rethrown as ApplicationInitializationException naming the database and
 * server.
 */
using System;
using System.Globalization;
using System.Threading;
using CDNBase;
using Optima.Core.Abstractions;
using Optima.Core.Common.Exceptions;

namespace Optima.Core.Common;

public class DefaultApplicationObjectInitializer : IApplicationObjectInitializer
{
    private readonly ICredentialsContainer credentialsContainer;

    public DefaultApplicationObjectInitializer(ICredentialsContainer credentialsContainer)
    {
        this.credentialsContainer = credentialsContainer;
    }

    public (Application, bool) CreateApplicationObject()
    {
        return TryCreateApplicationObject(credentialsContainer.ConfigurationDatabaseName,
            credentialsContainer.ConfigurationDatabaseServer,
            GetUseWindowsAuthentication());
    }

    private (Application, bool) TryCreateApplicationObject(string configurationDatabaseName, string configurationDatabaseServer, bool useWindowsAuthenication)
    {
        try
        {
            // The bool becomes 1 or 0 for the NT= flag, giving a string like "NET:Db,Server,NT=1".
            var intUseWindowsAuthentication = Convert.ToInt32(useWindowsAuthenication);

            var newApp = new ApplicationClass
            {
                KonfigConnectStr = $"NET:{configurationDatabaseName},{configurationDatabaseServer},NT={intUseWindowsAuthentication}",
            };


            var ci = CultureInfo.CreateSpecificCulture("pl");
            // The default covers threads that have not set their own UI culture, and the current
            // thread is set explicitly as well. The COM object then receives the same culture name
            // and LCID.
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            newApp.UILanguage = ci.Name;
            newApp.UILCID = ci.LCID;


            // An exception from LockApp or from any earlier step is caught below and wrapped.
            newApp.LockApp(Optima_Wersja: 1);
            // The flag is always true when this returns; a failure throws instead of returning
            // false.
            return (newApp, true);
        }
        catch (Exception ex)
        {
            throw new ApplicationInitializationException($"Failed to initialize application for '{configurationDatabaseName}' on '{configurationDatabaseServer}'", ex);
        }
    }

    private bool GetUseWindowsAuthentication()
    {
        return credentialsContainer.ConfigDatabaseIntegratedSecurity;
    }
}
