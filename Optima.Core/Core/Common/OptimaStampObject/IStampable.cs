using Optima.Core.Common.OptimaStampObject;

namespace Optima.Core.Common.OptimaStampObject
{
    /// <summary>
    /// Describes such properties as id and name. Needed for logging in OptimaStamp.
    /// </summary>
    public interface IStampable
    {
        int ObjectType { get; }
        int ObjectSubType { get; }

        int ObjectId { get; }
        string ObjectName { get; }
        string Description { get; }

        /// <summary>
        /// Concrete type, matching the complex type registered in OnModelCreating.
        /// </summary>
        OptimaStamp Stamp { get; set; }
    }
}
