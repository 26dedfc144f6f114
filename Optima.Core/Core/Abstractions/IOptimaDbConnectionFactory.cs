/*
 * Creates separate database connections for the configuration database and the company database.
 */
using System.Data;

namespace Optima.Core.Abstractions
{
    public interface IOptimaDbConnectionFactory
    {
        IDbConnection CreateConfigConnection();
        IDbConnection CreateCompanyConnection();
    }
}
