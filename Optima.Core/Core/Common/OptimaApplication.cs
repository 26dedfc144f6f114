/*
 * Wraps a CDNBase Application object together with the login made on it, and exposes sign-in,
 * locking, session creation and lookups of operator and company data. The constructor gets the
 * Application object, and whether it came back locked, from the initializer. When the sign-in
 * configuration asks for it, the constructor also signs in at once with the stored credentials.
 * Each sign-in path asks the login-service factory for a service that matches the configured
 * license plan, and stores the ILogin that service returns. The session and company or operator
 * getters read that login and throw InvalidOperationException until one exists.
 */
using System;
using CDNBase;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Abstractions.Login;

namespace Optima.Core.Common;

public sealed class OptimaApplication : IOptimaApplication
{
    /// <summary>
    /// Throws while _application is null, for example after DisposeApplication has cleared it.
    /// </summary>
    public Application Application => _application ?? throw new InvalidOperationException("Application has not been initialized yet.");

    /// <summary>
    /// Every member that reads operator or company data goes through this property, so they all
    /// throw this exception until a sign-in path or ProvideLogin has set _login.
    /// </summary>
    public ILogin Login => _login ?? throw new InvalidOperationException("Application has not been initialized yet.");

    public OptimaApplication(
        ILogger<OptimaApplication> logger,
        ICredentialsContainer credentials,
        IOptimaDbConnectionFactory optimaDbConnectionFactory,
        IApplicationObjectInitializer applicationObjectInitializer,
        ISignInConfiguration signInConfiguration,
        ILoginServiceFactory loginServiceFactory)
    {
        _logger = logger;
        _credentials = credentials;
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
        _applicationObjectInitializer = applicationObjectInitializer;
        _signInConfiguration = signInConfiguration;
        _loginServiceFactory = loginServiceFactory;
        // Runs during construction, so with AutoSignIn enabled a failing sign-in surfaces as an
        // exception from the constructor.
        InitializeApplication();
    }

    public bool IsLoggedIn => _login is not null;

    public bool IsApplicationLocked => _locked;

    private void InitializeApplication()
    {
        (_application, _locked) = _applicationObjectInitializer.CreateApplicationObject();
        if (_locked)
        {
            _logger.LogDebug("Application Locked");
        }

        if (!_signInConfiguration.AutoSignIn) return;

        SignIn();
        _logger.LogDebug("Application auto signed in");
    }

    private void DisposeApplication()
    {
        // Clears the object and the login only when the application is locked; an unlocked
        // application keeps both references after Dispose.
        if (_application is null || !_locked) return;

        _application.UnlockApp();
        _locked = false;
        _application = null;
        _login = null;
    }

    public void SignIn()
    {
        // A null password is sent as an empty string; company, operator and modules come straight
        // from the credentials container.
        SignIn(_credentials.CompanyName, _credentials.OperatorName, _credentials.Password ?? string.Empty, _credentials.Modules);
    }

    private void SignIn(string companyName, string operatorName, string password, byte[] modules)
    {
        _logger.LogInformation("Application login to {CompanyDbName} by operator {Operator}"
            , _credentials.CompanyName, _credentials.OperatorName);

        var loginService = _loginServiceFactory.CreateLoginService(_signInConfiguration.LicensePlan);
        // If no Application object exists, _login is set to null instead of calling the service,
        // so IsLoggedIn stays false.
        _login = _application is null ? null : loginService.SignIn(_application, companyName, operatorName, password, modules);
    }

    private void LogoffApplication()
    {
        _application?.LoginOut();
    }

    public IOptimaSession CreateSession()
    {
        _logger.LogDebug("Creating new session");
        
        // Each call asks the current login for a new ADO session and wraps it; the caller owns and
        // disposes the returned OptimaSession.
        return new OptimaSession(Login.CreateSession());
    }

    public void DomainSignIn(bool noFirmLogin = false)
    {
        if (_application is null)
        {
            throw new InvalidOperationException("Cannot sign in. Application has not been initialized yet.");
        }

        var companyName = _credentials.CompanyName;
        var modules = _credentials.Modules;

        var loginService = _loginServiceFactory.CreateLoginService(_signInConfiguration.LicensePlan);
        // Signs in to the company with the modules from the credentials but without the operator
        // name or password; noFirmLogin is passed through unchanged.
        _login = loginService.DomainSignIn(_application, companyName, modules, noFirmLogin);
        _logger.LogInformation("Application domain login to {CompanyName}", companyName);
    }

    public void AuthorizeOperator()
    {
        if (_application is null)
        {
            throw new InvalidOperationException("Cannot authorize operator. Application has not been initialized yet.");
        }

        var operatorName = _credentials.OperatorName;
        var password = _credentials.Password;
        var modules = _credentials.Modules;

        var loginService = _loginServiceFactory.CreateLoginService(_signInConfiguration.LicensePlan);
        // Replaces any existing login with the one the service returns for the stored operator;
        // unlike SignIn, the password is passed as stored, possibly null.
        _login = loginService.AuthorizeOperator(_application, operatorName, password, modules);
        _logger.LogInformation("Application authorized operator {OperatorName}", operatorName);
    }

    public void ChangeCompany(string companyName, byte[] modules)
    {
        if (_application is null)
        {
            throw new InvalidOperationException("Cannot change company. Application has not been initialized yet.");
        }

        // The previous company and operator are read before Refresh and the new login replace
        // them, and are used only for the log message; this step still needs an existing login,
        // because Login throws otherwise.
        var previousCompanyName = Login.Firm?.Name;
        var previousOperatorName = Login.OperatorParam.Akronim;
        _application.Refresh();

        var loginService = _loginServiceFactory.CreateLoginService(_signInConfiguration.LicensePlan);
        _login = loginService.ChangeCompany(_application, companyName, modules);
        // A login with no firm, or a firm with an empty name, logs the shorter form without a
        // "from" company.
        if (string.IsNullOrEmpty(previousCompanyName))
        {
            _logger.LogInformation("Operator {OperatorName} changed company to {CompanyName}", previousOperatorName, companyName);
        }
        else
        {
            _logger.LogInformation("Operator {OperatorName} changed company from {PreviousCompanyName} to {CompanyName}",
                previousOperatorName, previousCompanyName, companyName);
        }
    }

    public void ProvideLogin(ILogin login)
    {
        // Lets a caller inject a login made elsewhere, but only while none is stored yet.
        if (_login is not null)
        {
            throw new InvalidOperationException("Cannot provide new login. User is already logged in.");
        }

        _login = login;
    }

    private readonly ILogger<OptimaApplication> _logger;
    private readonly ICredentialsContainer _credentials;
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
    private readonly IApplicationObjectInitializer _applicationObjectInitializer;
    private readonly ISignInConfiguration _signInConfiguration;
    private readonly ILoginServiceFactory _loginServiceFactory;
    private Application? _application;
    private ILogin? _login;
    /// <summary>
    /// Tracks whether this instance holds the application lock; it starts from the initializer's
    /// result.
    /// </summary>
    private bool _locked;

    public void LockApplication(int applicationLock)
    {
        if (_application is not null && !_locked)
        {
            // Locks only when an application exists and is not already locked, so repeated calls
            // are ignored; the caller's lock value is passed as given.
            _application.LockApp(applicationLock, 5000);
            _locked = true;
        }
    }

    public void UnlockApplication()
    {
        if (_application is not null && _locked)
        {
            _application.UnlockApp();
            _locked = false;
        }
    }

    public int GetOperatorId()
    {
        return Login.OperatorID;
    }

    public string GetOperatorSsoHash()
    {
        // Queries the configuration database directly rather than going through the login: it
        // selects the SSO hash column of the operator row whose id matches the signed-in
        // operator's id, which is passed as a parameter.
        using var connection = _optimaDbConnectionFactory.CreateConfigConnection();
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "SELECT Ope_SSOHash FROM CDN.Operatorzy WHERE Ope_OpeId = @Id";

        var param = command.CreateParameter();
        param.ParameterName = "@Id";
        param.Value = GetOperatorId();
        command.Parameters.Add(param);

        var hash = command.ExecuteScalar().ToString();

        return hash;
    }

    public int GetCompanyDatabaseId()
    {
        return Login.Firm.ID;
    }

    public string GetCompanyDatabaseName()
    {
        return Login.Firm.Name;
    }

    public Guid GetCompanyDatabaseGuid()
    {
        var companyGuid = Login.Firm.GUID;
        // Strips the first and last characters of the stored GUID text before parsing, e.g.
        // "{xxxxxxxx-...}" becomes "xxxxxxxx-...".
        companyGuid = companyGuid.Substring(1, companyGuid.Length - 2);
        
        return Guid.Parse(companyGuid);
    }

    public bool IsCivOn()
    {
        // Returns true when the Application object's CIV value is positive.
        return _application!.CIV > 0;
    }

    public void Dispose()
    {
        // Logs out before the lock is released.
        LogoffApplication();
        DisposeApplication();
    }
}
