using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;

namespace Fk.Core.Creators
{
    /// <summary>
    /// Base of the creators of document attachments.
    /// </summary>
    public abstract class OBDFkCreatorCore<T> : FkCreatorCore<T, OBDItem> where T : class, IProgramFKClass
    {
        protected OBDFkCreatorCore(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }
    }
}
