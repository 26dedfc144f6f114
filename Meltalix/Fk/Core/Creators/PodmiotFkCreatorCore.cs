using Meltalix.Data.Interfaces;

namespace Fk.Core.Creators
{
    /// <summary>
    /// Base of the creators of contractors.
    /// </summary>
    public abstract class PodmiotFkCreatorCore<T> : FkCreatorCore<T, IKontrahentItem> where T : class, IProgramFKClass
    {
        protected PodmiotFkCreatorCore(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        /// <summary>
        /// Adds the created contractor to the program's cached list, so later look-ups find it.
        /// </summary>
        protected void AddToList(IKontrahentItem knt)
        {
            Program.KontrahenciList.Add(knt);
        }
    }
}
