/*
 * A childless tree node; flattening emits it but never descends into it.
 */
namespace Optima.Core.Common.Progress;

public class ComProgressResultLeaf : IComProgressResultNode
{
    public string Text { get; set; } = string.Empty;
    public ComProgressResultState State { get; set; } = ComProgressResultState.InProgress;
    public IComProgressResultNode? Parent { get; set; }
}
