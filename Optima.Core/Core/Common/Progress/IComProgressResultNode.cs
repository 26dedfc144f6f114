/*
 * Result states, and a progress result node holding text, a state and a link to its parent.
 */
namespace Optima.Core.Common.Progress
{
    public enum ComProgressResultState
    {
        Success,
        Warning,
        Failure,
        InProgress
    }

    public interface IComProgressResultNode
    {
        string Text { get; set; }
        ComProgressResultState State { get; set; }

        IComProgressResultNode Parent { get; set; }
    }
}
