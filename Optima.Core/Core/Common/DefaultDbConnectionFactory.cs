using System.Data;
using System.Threading.Tasks;
using Optima.Base.Abstractions.Database;
using Optima.Core.Abstractions;

namespace Optima.Core.Common;

/// <summary>
/// The asynchronous connection factory the printouts ask for, over the session's configuration and
/// company connections.
/// </summary>
public class DefaultDbConnectionFactory : IDbConnectionFactory
{
    private readonly IOptimaDbConnectionFactory optimaDbConnectionFactory;

    public DefaultDbConnectionFactory(IOptimaDbConnectionFactory optimaDbConnectionFactory)
    {
        this.optimaDbConnectionFactory = optimaDbConnectionFactory;
    }

    public Task<IDbConnection> CreateCompanyConnection()
    {
        return Task.FromResult(optimaDbConnectionFactory.CreateCompanyConnection());
    }

    public Task<IDbConnection> CreateConfigConnection()
    {
        return Task.FromResult(optimaDbConnectionFactory.CreateConfigConnection());
    }
}
