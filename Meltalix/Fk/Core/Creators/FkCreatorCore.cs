using Meltalix.Data.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Fk.Core.Creators
{
    /// <summary>
    /// Base of the creators: the program (typed as TProg) and context they work with, and the
    /// outcome of the last creation.
    /// </summary>
    public abstract class FkCreatorCore<TProg, TItem> where TProg : class, IProgramFKClass
    {
        protected readonly IContextApp context;

        public IProgramFKClass Program { get; }
        public TProg ProgramFK { get { return (TProg)Program; } }
        public string Error { get; set; } = string.Empty;
        public string ErrorSource { get; set; } = string.Empty;
        public string IdFk { get; set; } = string.Empty;
        public object ReturnObject { get; set; }

        public event CreatorEventHandler CreatorEvent;

        protected FkCreatorCore(IProgramFKClass program, IContextApp context)
        {
            this.Program = program;
            this.context = context;
        }

        public abstract bool Create(IAddedObject add_object);

        /// <summary>
        /// Runs Create in the background and raises CreatorEvent with its result; true once
        /// started.
        /// </summary>
        public bool CreateAsync(IAddedObject add_object)
        {
            Task.Run(() =>
            {
                bool created;
                try
                {
                    created = Create(add_object);
                }
                catch (Exception ex)
                {
                    Error = ErrorText(ex);
                    created = false;
                }
                CreatorEvent?.Invoke(this, created);
            });
            return true;
        }

        /// <summary>
        /// The messages of the exception and of its inner exceptions, one a line.
        /// </summary>
        protected string ErrorText(Exception ex)
        {
            var messages = new System.Collections.Generic.List<string>();
            for (var e = ex; e != null; e = e.InnerException)
            {
                messages.Add(e.Message);
            }
            return string.Join(Environment.NewLine, messages.Distinct());
        }
    }
}
