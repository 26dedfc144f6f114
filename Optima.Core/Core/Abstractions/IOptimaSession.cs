using System.Collections;

using Optima.Common.Interfaces;

namespace Optima.Core.Abstractions
{
    /// <summary>
    /// Non-generic IEnumerable, so enumeration yields object and items need casting.
    /// </summary>
    public interface IOptimaCollection<T> : IEnumerable
    {
        T AddNew();
        T AddCopy(T original);
        void Delete(int id);
    }

    public interface IOptimaSessionBase
    {
        T CreateObject<T>();

        T CreateObject<T>(IConcurrentEntity entity);

        T CreateObject<T>(int objectId);

        /// <summary>
        /// Overload for an optional id whose result is nullable. Constrained to classes so that T?
        /// is a nullable reference.
        /// </summary>
        T? CreateObject<T>(int? objectId) where T: class;

        /// <summary>
        /// The "where" argument is an optional object passed with the class id.
        /// </summary>
        T CreateObject<T>(string sClsid, object? where = null);

        IOptimaCollection<T> CreateCollection<T>();

        IOptimaCollection<T> CreateCollection<T>(string sClsid);

        void Save();
    }

    /// <summary>
    /// A session of the host: its objects and collections, saved together and released on dispose.
    /// </summary>
    public interface IOptimaSession : IOptimaSessionBase, IDisposable
    {
    }
}
