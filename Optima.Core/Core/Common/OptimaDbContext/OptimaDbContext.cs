/*
 * An Entity Framework 6 context over the company database that adds audit-stamp handling.
 * SaveChangesAsync runs inside one transaction. It walks every tracked entry and its complex-type
 * values to find before- and after-save hook objects, calls BeforeSave, saves, calls AfterSave
 * with each entry's pre-save state, then commits, rolling back on any exception.
 * GetEntityWithIncludesAsync loads one entity by an id property named at run time and attaches a
 * freshly initialized stamp from the injected factory. Property lists used by the object walk are
 * cached in a static dictionary shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Optima.Core.Abstractions;
using Optima.Core.Common.OptimaStampObject;

namespace Optima.Core.Common.OptimaDbContext
{
    public class OptimaDbContext : DbContext
    {
        /// <summary>
        /// Static and shared across all context instances, so every access goes through
        /// GetProperties, which locks it.
        /// </summary>
        private static readonly Dictionary<Type, PropertyInfo[]> propertyCache = new Dictionary<Type, PropertyInfo[]>();
        private readonly IOptimaStampFactory _optimaStampFactory;

        /// <summary>
        /// Works on the company database; the context closes the connection it is given.
        /// </summary>
        public OptimaDbContext(IOptimaDbConnectionFactory optimaDbConnectionFactory, IOptimaStampFactory optimaStampFactory)
            : base((System.Data.Common.DbConnection)optimaDbConnectionFactory.CreateCompanyConnection(), true)
        {
            _optimaStampFactory = optimaStampFactory;
        }

        /// <summary>
        /// Configures when adding complex type.
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // A null initializer turns off EF database initialization, so the context never tries
            // to create or check the schema of the existing company database.
            Database.SetInitializer<OptimaDbContext>(null);
            // OptimaStamp is mapped as a complex type, so its values are stored as columns of the
            // owning entity's table rather than as a separate entity.
            modelBuilder.ComplexType<OptimaStamp>();
        }

        /// <summary>
        /// Just calls <see cref="DbContext.SaveChanges"/> but wrapped in a single transaction to avoid partial saving.
        /// Before saving and after calls <see cref="IBeforeSaveOptimaDbContext.BeforeSave"/> and <see cref="IAfterSaveOptimaDbContext.AfterSave"/>
        /// </summary>
        /// <returns></returns>
        public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken)
        {
            // Read once; both hook lists are built from these entries before the base save runs.
            var entries = ChangeTracker.Entries();

            using (var transaction = Database.BeginTransaction())
            {
                try
                {
                    // BeforeSave runs before the base save, so any values these hooks set are
                    // written in the same save.
                    foreach (var (stampable, state) in GetEntryEntities<IBeforeSaveOptimaDbContext>(entries))
                    {
                        stampable.BeforeSave(state);
                    }

                    // Materialized into a list before the save because a successful save turns
                    // Added and Modified entries into Unchanged; AfterSave therefore sees the
                    // state each entry had going in, for example Added rather than Unchanged.
                    var afterSaveEntities = GetEntryEntities<IAfterSaveOptimaDbContext>(entries);

                    var result = await base.SaveChangesAsync(cancellationToken);

                    foreach (var (stampable, state) in afterSaveEntities)
                    {
                        stampable.AfterSave(state);
                    }

                    // Commit comes after the AfterSave hooks, so an exception thrown by a hook
                    // also rolls back the rows just saved.
                    transaction.Commit();

                    return result;
                }
                catch
                {
                    transaction.Rollback();
                    // The original exception is rethrown after the rollback, so callers still see
                    // the failure.
                    throw;
                }
            }
        }

        public async Task<T> GetEntityWithIncludesAsync<T>(int id, string idPropertyName, params string[] includes)
            where T : class
        {
            // Each include path is added to the query before filtering, so the related data loads
            // in the same query.
            IQueryable<T> query = Set<T>();
            foreach (string include in includes)
            {
                query = query.Include(include);
            }

            // For example, idPropertyName "Id" and id 7 filter with e => e.Id == 7; no match
            // yields null.
            var entity = await query.FirstOrDefaultAsync(CreateEqualityPredicate<T>(id, idPropertyName));

            // Runs after the query, so the stamp is created fresh in memory for each loaded
            // entity.
            SetPropertyOfTypeInstance<T>(entity);

            return entity;
        }

        private void SetPropertyOfTypeInstance<T>(T parent)
            where T : class
        {
            // A missing entity gets no stamp, and the null is returned to the caller unchanged.
            if (parent == null)
            {
                return;
            }

            // T must declare a property whose type implements IOptimaStamp; the first one found
            // receives the stamp, and it is used without a null check.
            var stampProperty = Array.Find(typeof(T).GetProperties(), p => typeof(IOptimaStamp).IsAssignableFrom(p.PropertyType));

            IOptimaStamp stamp = _optimaStampFactory.Create();
            // The stamp is initialized with the loaded entity before being stored on it.
            stamp.Initialize(parent);

            stampProperty.SetValue(parent, stamp);
        }

        private IEnumerable<(T, EntityState State)> GetEntryEntities<T>(IEnumerable<DbEntityEntry> entries)
            where T : class
        {
            var result = new List<(T, EntityState)>();
            foreach (var entry in entries)
            {
                // A fresh visited set for each entry, so an object reachable from two entries is
                // reported once per entry, each time with that entry's state.
                var visitedObjects = new HashSet<object>();
                var stampableObjects = new List<T>();

                FindNestedStampableObjects(entry.Entity, stampableObjects, visitedObjects);
                foreach (var stampableObject in stampableObjects)
                {
                    // Every object found under an entry is paired with that entry's state; for
                    // example, an Added entity whose stamp implements T yields the pair (stamp,
                    // Added).
                    result.Add((stampableObject, entry.State));
                }
            }
            return result;
        }

        private void FindNestedStampableObjects<T>(object obj, List<T> stampableObjects, HashSet<object> visitedObjects)
           where T : class
        {
            // Check if we've already visited this object to avoid infinite recursion
            if (visitedObjects.Contains(obj))
            {
                return;
            }

            visitedObjects.Add(obj);

            // The entity itself counts too, not only its nested values.
            if (obj is T stampableObject)
            {
                stampableObjects.Add(stampableObject);
            }

            var properties = GetProperties(obj.GetType());
            foreach (var property in properties)
            {
                var propertyValue = property.GetValue(obj);
                // Only values whose exact runtime type is listed in ComplexTypes.Types are
                // followed; navigation properties and other types are not walked.
                if (propertyValue != null && ComplexTypes.Types.Contains(propertyValue.GetType()))
                {
                    FindNestedStampableObjects(propertyValue, stampableObjects, visitedObjects);
                }
            }
        }

        private PropertyInfo[] GetProperties(Type type)
        {
            // The lock protects the shared Dictionary, which is not safe for concurrent writes.
            lock (propertyCache)
            {
                if (!propertyCache.TryGetValue(type, out var properties))
                {
                    properties = type.GetProperties();
                    propertyCache[type] = properties;
                }
                return properties;
            }
        }

        private static Expression<Func<T, bool>> CreateEqualityPredicate<T>(int id, string idPropertyName)
            where T : class
        {
            var parameter = Expression.Parameter(typeof(T), "e");
            // Expression.Property throws ArgumentException when T has no property with this name.
            var member = Expression.Property(parameter, idPropertyName);
            var constant = Expression.Constant(id);
            // Expression.Equal needs matching types, so the property must be int; an int? property
            // makes this throw.
            var equality = Expression.Equal(member, constant);

            return Expression.Lambda<Func<T, bool>>(equality, parameter);
        }
    }
}
