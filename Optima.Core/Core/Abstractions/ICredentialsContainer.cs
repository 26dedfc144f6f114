namespace Optima.Core.Abstractions
{
    /// <summary>
    /// Config and company databases each have their own server and SQL credentials, so each may use
    /// a different security mode.
    /// </summary>
    public interface ICredentialsContainer
    {
        /// <summary>
        /// The name of the configuration database we are trying to connect to.
        /// </summary>
        string ConfigurationDatabaseName { get; }

        /// <summary>
        /// The name of the SQL server instance where the configuration database resides.
        /// </summary>
        string ConfigurationDatabaseServer { get; }

        /// <summary>
        /// The name of the company database we are trying to connect to.
        /// </summary>
        string CompanyDatabaseName { get; }

        /// <summary>
        /// The name of the SQL server instance where the company database resides.
        /// </summary>
        string CompanyDatabaseServer { get; }

        /// <summary>
        /// The name of the company we are trying to connect to.
        /// </summary>
        string CompanyName { get; }

        /// <summary>
        /// The operator name we are login as.
        /// </summary>
        string OperatorName { get; }

        /// <summary>
        /// The password of the operator we are using.
        /// </summary>
        /// <remarks>This property will be obfuscated after each login process and will not be readable afterwards.</remarks>
        string Password { get; }

        /// <summary>
        /// The modules byte array is passed as-is to SignIn, ChangeCompany and AuthorizeOperator on
        /// ILoginService.
        /// </summary>
        byte[] Modules { get; }

        /// <summary>
        /// Whether to use integrated security or not (whether SqlCompanyUsername and SqlCompanyPassword will be used).
        /// </summary>
        bool CompanyDatabaseIntegratedSecurity { get; }

        /// <summary>
        /// Whether to use integrated security or not (whether SqlConfigUsername and SqlConfigPassword will be used).
        /// </summary>
        bool ConfigDatabaseIntegratedSecurity { get; }

        /// <summary>
        /// The SQL username to use to access the company database if <see cref="CompanyDatabaseIntegratedSecurity"/> is disabled.
        /// </summary>
        string SqlCompanyUsername { get; }

        /// <summary>
        /// The SQL password to use to access the company database if <see cref="CompanyDatabaseIntegratedSecurity"/> is disabled.
        /// </summary>
        string SqlCompanyPassword { get; }

        /// <summary>
        /// The SQL username to use to access the configuration database if <see cref="ConfigDatabaseIntegratedSecurity"/> is disabled.
        /// </summary>
        string SqlConfigUsername { get; }

        /// <summary>
        /// The SQL password to use to access the configuration database if <see cref="ConfigDatabaseIntegratedSecurity"/> is disabled.
        /// </summary>
        string SqlConfigPassword { get; }
    }
}
