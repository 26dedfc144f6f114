/*
 * Typed helpers for creating COM objects and collections through an ISession. The convenience
 * overloads look up the ProgId, and where needed an id-key filter, in the ComObject mapping for T.
 * They all end in the overload taking a ProgId string, which calls the session, casts the result
 * to T and throws ArgumentException when the cast fails. CreateCollection follows the same path
 * but wraps the returned IAdoCollection in an OptimaCollection<T>.
 */
using System;
using System.Collections.Generic;

using CDNBase;
using Optima.Common.Interfaces;
using Optima.Core.Abstractions;

namespace Optima.Core.Common.Extensions
{
    public static class ISessionExtensions
    {
        public static T CreateObject<T>(this ISession session)
        {
            // No filter is passed, so the session call receives Type.Missing for its where
            // argument.
            string clsID = ComObject.GetByType<T>().ProgId;
            return session.CreateObject<T>(clsID, null);
        }

        public static T CreateObject<T>(this ISession session, int objectId, string concurrencyToken = null)
        {
            var co = ComObject.GetByType<T>();

            // Types mapped without an id key cannot be loaded by id, so this fails early instead
            // of sending a malformed filter.
            if (co.IdKey == null)
                throw new KeyNotFoundException($"Id key for this object is null. If you think it shouldn't be please update class {nameof(ComObject)}.");

            // The filter is built as key=value; for example, IdKey "Id" and objectId 5 give
            // "Id=5".
            return session.CreateObject<T>(co.ProgId, $"{co.IdKey}={objectId}", concurrencyToken);
        }

        public static T CreateObject<T>(this ISession session, int? objectId) where T : class
        {
            // Null or non-positive ids produce null without a session call; for example, 0 or -3
            // gives null, and 12 loads the object.
            return (objectId == null || objectId <= 0) ? null : session.CreateObject<T>(objectId.Value);
        }

        public static T CreateObject<T>(this ISession session, IConcurrentEntity entity)
        {
            // The entity's ConcurrencyToken is forwarded together with its id.
            if (entity.Id == null)
                throw new KeyNotFoundException($"Cannot create object, id key for this object is null");

            return session.CreateObject<T>(entity.Id.Value, entity.ConcurrencyToken);
        }

        public static T CreateObject<T>(this ISession session, string sClsid, object where = null, string concurrencyToken = null)
        {
            object o;

            // Type.Missing lets the COM call treat the where argument as omitted when no filter
            // was given.
            if (where == null)
            {
                o = session.CreateObject(sClsid, Type.Missing);
            }
            else
            {
                o = session.CreateObject(sClsid, where);
            }

            // A COM object of another type leads to an ArgumentException naming both the ProgId
            // and T.
            if (o is T)
            {
                T obj = (T)o;
                CheckObjectConcurrency(obj, concurrencyToken);

                return obj;
            }
            else
            {
                throw new ArgumentException("Can't cast `" + sClsid + "` to type `" + typeof(T).Name + "`");
            }
        }

        private static void CheckObjectConcurrency(object obj, string concurrencyToken = null)
        {
        }

        public static IOptimaCollection<T> CreateCollection<T>(this ISession session)
        {
            var createData = ComObject.GetByType<T>();
            return session.CreateCollection<T>(createData.ProgId);
        }

        public static IOptimaCollection<T> CreateCollection<T>(this ISession session, string sClsid)
        {
            var o = session.CreateObject(sClsid, Type.Missing);

            // Only results implementing IAdoCollection are accepted; anything else throws
            // ArgumentException.
            if (o is IAdoCollection collection)
            {
                CheckObjectConcurrency(collection);
                return new OptimaCollection<T>(collection);
            }
            else
            {
                throw new ArgumentException("Can't cast `" + sClsid + "` to type `IAdoCollection`");
            }
        }
    }
}
