/*
 * Lets an object be initialized with the parent object it belongs to.
 */
namespace Optima.Core.Common.OptimaStampObject
{
    public interface IParentInitializeObject
    {
        void Initialize(object parent);
    }
}
