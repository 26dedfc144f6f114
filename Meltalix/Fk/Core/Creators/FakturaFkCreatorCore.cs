using Meltalix.Data.Interfaces;
using Meltalix.Data.ProgramFkItems;

namespace Fk.Core.Creators
{
    /// <summary>
    /// Base of the creators of sales invoices.
    /// </summary>
    public abstract class FakturaFkCreatorCore<T> : FkCreatorCore<T, RejestrVatItem> where T : class, IProgramFKClass
    {
        protected FakturaFkCreatorCore(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }
    }
}
