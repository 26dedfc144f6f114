/*
 * Declares asynchronous creation of database connections, one for company data and one for
 * configuration data.
 */
using System.Data;
using System.Threading.Tasks;

namespace Optima.Base.Abstractions.Database
{
    public interface IDbConnectionFactory
    {
        Task<IDbConnection> CreateCompanyConnection();
        Task<IDbConnection> CreateConfigConnection();
    }
}
