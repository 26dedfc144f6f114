/*
 * A tree node that can hold children. AddChild creates a node of the requested type, links its
 * Parent to this branch, appends it and returns it. Nodes start InProgress unless a state is
 * given.
 */
namespace Optima.Core.Common.Progress;

public class ComProgressResultBranch : IComProgressResultNode
{
    public string Text { get; set; } = string.Empty;
    public ComProgressResultState State { get; set; } = ComProgressResultState.InProgress;
    public IComProgressResultNode? Parent { get; set; }

    public List<IComProgressResultNode> Children { get; set; } = new();

    public TNode AddChild<TNode>(string name, ComProgressResultState state = ComProgressResultState.InProgress)
        where TNode : IComProgressResultNode, new()
    {
        var node = new TNode()
        {
            Text = name,
            State = state,
            Parent = this
        };
        Children.Add( node );
        return node;
    }
}
