/*
 * Builds SQL Server connections, one for the configuration database and one for the company
 * database, from the server, database name and login settings in the credentials container. Each
 * call returns a new, unopened SqlConnection that the caller must open and dispose. With
 * PersistSecurityInfo off, the password is not kept in the connection's ConnectionString once it
 * is open.
 */
using System.Data;
using System.Data.SqlClient;
using Optima.Core.Abstractions;

namespace Optima.Core.Common;

public class DefaultOptimaDbConnectionFactory : IOptimaDbConnectionFactory
{
    private readonly ICredentialsContainer credentialsContainer;

    public DefaultOptimaDbConnectionFactory(ICredentialsContainer credentialsContainer)
    {
        this.credentialsContainer = credentialsContainer;
    }


    public IDbConnection CreateConfigConnection()
    {
        var csBuilder = new SqlConnectionStringBuilder
        {
            DataSource = credentialsContainer.ConfigurationDatabaseServer,
            InitialCatalog = credentialsContainer.ConfigurationDatabaseName,
            TrustServerCertificate = true,
            IntegratedSecurity = credentialsContainer.ConfigDatabaseIntegratedSecurity,
            PersistSecurityInfo = false
        };

        // User ID and password are set only for SQL authentication; with integrated security, no
        // credentials are written into the string.
        if (!credentialsContainer.ConfigDatabaseIntegratedSecurity)
        {
            csBuilder.UserID = credentialsContainer.SqlConfigUsername;
            csBuilder.Password = credentialsContainer.SqlConfigPassword;
        }

        return new SqlConnection(csBuilder.ConnectionString);
    }

    public IDbConnection CreateCompanyConnection()
    {
        var csBuilder = new SqlConnectionStringBuilder
        {
            DataSource = credentialsContainer.CompanyDatabaseServer,
            InitialCatalog = credentialsContainer.CompanyDatabaseName,
            TrustServerCertificate = true,
            IntegratedSecurity = credentialsContainer.CompanyDatabaseIntegratedSecurity,
            PersistSecurityInfo = false
        };
        // Same rule for the company database, but driven by its own integrated-security flag, so
        // the two connections may authenticate differently.
        if (!credentialsContainer.CompanyDatabaseIntegratedSecurity)
        {
            csBuilder.UserID = credentialsContainer.SqlCompanyUsername;
            csBuilder.Password = credentialsContainer.SqlCompanyPassword;
        }

        return new SqlConnection(csBuilder.ConnectionString);
    }
}
