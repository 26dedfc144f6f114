/*
 * Contract for producing new OptimaStamp instances to attach to loaded entities.
 */
namespace Optima.Core.Common.OptimaStampObject
{
    public interface IOptimaStampFactory
    {
        OptimaStamp Create();
    }
}
