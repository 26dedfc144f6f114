using Meltalix.Data.Interfaces;

namespace Fk.Core.Creators
{
    /// <summary>
    /// Base of the creators of VAT register entries of type TItem.
    /// </summary>
    public abstract class RejestrFkCretorCore<T, TItem> : FkCreatorCore<T, TItem> where T : class, IProgramFKClass
    {
        protected RejestrFkCretorCore(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }
    }
}
