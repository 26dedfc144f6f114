/*
 * Wraps an ADO session for creating objects and collections and for saving. The constructor
 * requires the session to also implement ISession. Every CreateObject and CreateCollection
 * overload forwards to extension methods on that ISession view, while Dispose and Save go to the
 * ADO session.
 */
using System;
using CDNBase;
using Optima.Core.Abstractions;
using Optima.Core.Common.Extensions;

namespace Optima.Core.Common;

public sealed class OptimaSession : IOptimaSession
{
    private readonly IAdoSession _adoSession;
    private readonly ISession _session;

    public OptimaSession(IAdoSession adoSession)
    {
        _adoSession = adoSession;
        
        // Fails at construction, rather than on first use, when the session does not also
        // implement ISession.
        _session = adoSession as ISession
                   ?? throw new InvalidOperationException($"Failed to cast {typeof(IAdoSession)} to {typeof(ISession)}");
    }

    public void Dispose()
    {
        _adoSession.Dispose();
    }

    public T CreateObject<T>()
    {
        return _session.CreateObject<T>();
    }

    public T CreateObject<T>(Optima.Common.Interfaces.IConcurrentEntity entity)
    {
        return _session.CreateObject<T>(entity);
    }

    public T CreateObject<T>(int objectId)
    {
        // Passes null as the extra argument of the extension overload.
        return _session.CreateObject<T>(objectId, null);
    }

    public T? CreateObject<T>(int? objectId) where T : class
    {
        return _session.CreateObject<T>(objectId);
    }

    public T CreateObject<T>(string sClsid, object? where = null)
    {
        return _session.CreateObject<T>(sClsid, @where, null);
    }

    public IOptimaCollection<T> CreateCollection<T>()
    {
        return _session.CreateCollection<T>();
    }

    public IOptimaCollection<T> CreateCollection<T>(string sClsid)
    {
        return _session.CreateCollection<T>(sClsid);
    }

    public void Save()
    {
        _adoSession.Save();
    }
}
