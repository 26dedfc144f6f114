/*
 * Holds fixed sign-in details supplied at construction: the configuration and company database
 * names, the server, the company and operator names, the password and a module list. The company
 * database shares the configuration server, both databases report integrated security, and the SQL
 * user names and passwords are empty strings. The module list is parsed once from comma-separated
 * text into a ModuleCollection and turned into bytes on each read of Modules.
 */
using Optima.Core.Abstractions;

namespace Optima.Core.Common;

public class OptimaCredentials : ICredentialsContainer
{
    private readonly ModuleCollection _moduleCollection;
    private readonly string _configurationDatabaseName;
    private readonly string _configurationDatabaseServer;
    private readonly string _companyDatabaseName;
    private readonly string _companyName;
    private readonly string _operatorName;
    private readonly string _password;

    public OptimaCredentials(
        string configurationDatabaseName,
        string configurationDatabaseServer,
        string companyDatabaseName,
        string companyName,
        string operatorName,
        string password,
        string modules)
    {
        _configurationDatabaseName = configurationDatabaseName;
        _configurationDatabaseServer = configurationDatabaseServer;
        _companyDatabaseName = companyDatabaseName;
        _companyName = companyName;
        _operatorName = operatorName;
        _password = password;
        // Parsing happens here, so malformed module text makes construction fail rather than a
        // later sign-in.
        _moduleCollection = GetModuleCollection(modules);
    }

    public string ConfigurationDatabaseName => _configurationDatabaseName;
    public string ConfigurationDatabaseServer => _configurationDatabaseServer;
    public string CompanyDatabaseName => _companyDatabaseName;
    public string CompanyDatabaseServer => ConfigurationDatabaseServer;
    public string CompanyName => _companyName;
    public string OperatorName => _operatorName;
    public string Password => _password;
    public byte[] Modules => _moduleCollection.ToByteArray();
    public bool CompanyDatabaseIntegratedSecurity => true;
    public bool ConfigDatabaseIntegratedSecurity => true;
    public string SqlCompanyUsername => string.Empty;
    public string SqlCompanyPassword => string.Empty;
    public string SqlConfigUsername => string.Empty;
    public string SqlConfigPassword => string.Empty;

    /// <summary>
    /// Creates a ModuleCollection from a comma-separated list of module IDs.
    /// </summary>
    /// <param name="modules">Comma-separated module IDs (e.g. "3010, 3100, 3190").</param>
    /// <returns>A ModuleCollection containing the specified modules.</returns>
    private ModuleCollection GetModuleCollection(string modules)
    {
        var moduleCollection = new ModuleCollection();
        foreach (var moduleId in modules.Split(','))
        {
            // int.Parse accepts the spaces left after splitting text like "3010, 3100", but an
            // empty entry, such as one from an empty string or a trailing comma, throws
            // FormatException. Each number is cast to Module without checking that it is a defined
            // value.
            moduleCollection.Add((Module)int.Parse(moduleId));
        }

        return moduleCollection;
    }
}
