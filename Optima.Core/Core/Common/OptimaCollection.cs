/*
 * Wraps an ADO collection as a typed collection. New and copied items come from the ADO
 * collection's AddNew and are checked against T. Deletion builds a filter from the id column that
 * ComObject registers for T. Enumeration passes the underlying items through without casting them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CDNBase;
using Optima.Core.Abstractions;

namespace Optima.Core.Common;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public class OptimaCollection<T> : IOptimaCollection<T>
{
    private readonly IAdoCollection _adoCollection;

    public OptimaCollection(IAdoCollection adoCollection)
    {
        _adoCollection = adoCollection;
    }

    public T AddNew()
    {
        // Passing null as the original asks AddNew for a fresh item; AddCopy passes the item to
        // copy instead.
        return _CreateAndCast(OriginalObject: null);
    }

    public T AddCopy(T original)
    {
        return _CreateAndCast(original);
    }

    public void Delete(int id)
    {
        var comObject = ComObject.GetByType<T>();
        if (comObject.IdKey == null)
        {
            throw new KeyNotFoundException("Id key for this object is null. If you think it shouldn't be please update class ComObject.");
        }

        // The filter is the key column name, " = " and the id, e.g. key "Id" with id 42 gives "Id
        // = 42".
        _adoCollection.Delete($"{comObject.IdKey} = {id}");
    }

    public IEnumerator GetEnumerator()
    {
        return _adoCollection.GetEnumerator();
    }

    private T _CreateAndCast(object? OriginalObject)
    {
        var result = _adoCollection.AddNew(OriginalObject);
        if (result is T t)
        {
            return t;
        }

        // An item of any other type raises ArgumentException naming both types.
        throw new ArgumentException(
            $"Can't cast `{result.GetType()}` to type `{typeof(T).Name}`");
    }
}
