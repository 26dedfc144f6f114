using Fk.Core.Creators;
using Meltalix.Data.Interfaces;

namespace Fk.Core.Interfaces
{
    /// <summary>
    /// Creates one kind of object (invoice, register entry, contractor, attachment, ...) in the
    /// accounting program.
    /// </summary>
    public interface ICreatorItem
    {
        string Error { get; }
        string ErrorSource { get; }
        /// <summary>
        /// Id in the accounting program of the object last created.
        /// </summary>
        string IdFk { get; }
        object ReturnObject { get; }
        IProgramFKClass Program { get; }

        /// <summary>
        /// Raised when a creation started by CreateAsync has ended.
        /// </summary>
        event CreatorEventHandler CreatorEvent;

        bool Create(IAddedObject add_object);
        bool CreateAsync(IAddedObject add_object);
    }
}
