/*
 * Builds OptimaStamp instances that carry the injected application and connection factory.
 * BeforeSave needs these to read the login, and AfterSave needs them to write history. Each call
 * returns a new, separate instance.
 */
using Optima.Core.Abstractions;


namespace Optima.Core.Common.OptimaStampObject;

/// <summary>
/// Creates <see cref="OptimaStamp">OptimaStamp</see> instances.
/// </summary>
public class OptimaStampFactory : IOptimaStampFactory
{
    private readonly IOptimaApplication _optimaApplication;
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

    public OptimaStampFactory(
        IOptimaApplication optimaApplication,
        IOptimaDbConnectionFactory optimaDbConnectionFactory)
    {
        _optimaApplication = optimaApplication;
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
    }

    public OptimaStamp Create()
    {
        return new OptimaStamp( _optimaApplication, _optimaDbConnectionFactory );
    }
}
