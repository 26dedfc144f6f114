/*
 * Save hooks that receive an entity state, and a context contract for async saving and loading one
 * entity with includes.
 */
using System.Data.Entity;

using System.Threading;
using System.Threading.Tasks;

using Optima.Core.Common.OptimaStampObject;

namespace Optima.Core.Common.OptimaDbContext
{
    public interface IBeforeSaveOptimaDbContext
    {
        /// <summary>
        /// Called without an argument, the hook receives EntityState.Unchanged.
        /// </summary>
        void BeforeSave(EntityState state = EntityState.Unchanged);
    }

    public interface IAfterSaveOptimaDbContext
    {
        void AfterSave(EntityState state = EntityState.Unchanged);
    }

    public interface IOptimaDbContext
    {
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);

        Task<T> GetEntityWithIncludesAsync<T>(int id, string idPropertyName, params string[] includes)
            where T : class;
    }
}
