using CDNBase;

namespace Optima.Core.Abstractions
{
    /// <summary>
    /// The Initialized flag lets callers skip connection setup when it has already been done.
    /// </summary>
    public interface IApplicationObjectInitializer
    {
        /// <summary>
        /// Sets up the application object.
        /// </summary>
        /// <returns>The application object and whether the connection has been initialized already.</returns>
        (Application Application, bool Initialized) CreateApplicationObject();
    }
}
