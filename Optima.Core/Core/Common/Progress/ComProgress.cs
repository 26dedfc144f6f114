/*
 * Receives progress events from COM code and builds a tree: branches for actions and leaves for
 * messages. Three fields hold the state: _root, _current and _rootClosed. WillAction opens a
 * branch under the current one. ActionCompleted or ActionFailed closes it and moves back to its
 * parent. SendMessage attaches a leaf to the open branch. FlattenIntoOptimaLogs then turns the
 * finished tree into log entries. Message ids are not resolved to text; they become placeholder
 * strings.
 */
using CDNLib;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions.Progress;
using Optima.Results;
using Optima.Results.Abstraction;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;

namespace Optima.Core.Common.Progress;

public class ComProgress : IComProgress, _IProgressEvents
{
    private readonly IServiceScopeFactory _scopeFactory;

    public ComProgress(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    /// <summary>
    /// The first started action becomes the root; later actions at top level after the root
    /// completes are added as children of the root.
    /// </summary>
    private ComProgressResultBranch? _root;
    private ComProgressResultBranch? _current;
    private bool _rootClosed;

    /// <summary>
    /// Walks breadth-first, so entries are ordered by depth rather than nesting. For example, root
    /// R with branch A (holding message m) and then branch B yields R, A, B, m.
    /// </summary>
    public OptimaLogs FlattenIntoOptimaLogs()
    {
        if ( _root == null )
            return OptimaLogs.Empty();

        // The scope is disposed on return, after GetLogs has produced the result.
        using var scope = _scopeFactory.CreateScope();
        var logsService = scope.ServiceProvider.GetRequiredService<IOptimaLogsService>();

        logsService.Add( _root.State switch
        {
            ComProgressResultState.Warning => new WarningDto( _root.Text ),
            ComProgressResultState.Failure => new ErrorDto( _root.Text ),
            _                              => new InformationDto( _root.Text )
        } );

        var queue = new Queue<ComProgressResultBranch>();
        queue.Enqueue( _root );

        while ( queue.Count > 0 )
        {
            var queued = queue.Dequeue();
            foreach ( var child in queued.Children )
            {
                logsService.Add( child.State switch
                {
                    ComProgressResultState.Warning => new WarningDto( child.Text ),
                    ComProgressResultState.Failure => new ErrorDto( child.Text ),
                    _                              => new InformationDto( child.Text )
                } );
                // Only branches are queued, because leaves have no children.
                if ( child is ComProgressResultBranch childBranch )
                    queue.Enqueue( childBranch );
            }
        }

        return logsService.GetLogs();
    }

    public void WillActionId(int MsgId, string param) => WillAction( $"[UNRESOLVED MsgId {MsgId}{param}]" );

    public void ActionCompletedId(int MsgId, string param) => CompleteAction( ComProgressResultState.Success );

    public void ActionFailedId(int MsgId, string param) => ActionFailed( $"[UNRESOLVED MsgId {MsgId}{param}]" );

    public void SendMessageId(ProgressMessageFlagsEnum eAction, int MsgId, string param) => SendMessage( eAction, $"[UNRESOLVED MsgId {MsgId}{param}]" );

    public void WillAction(string wsActionName) => StartAction( wsActionName );

    public void ActionCompleted(string wsActionName) => CompleteAction( ComProgressResultState.Success );

    public void ActionFailed(string sWhyFailed)
    {
        if ( _current == null )
            return;

        // The failure reason replaces the action's name, so the name does not appear in the logs.
        _current.Text = sWhyFailed;
        CompleteAction( ComProgressResultState.Failure );
    }

    public void SendMessage(ProgressMessageFlagsEnum eAction, string sMessage) => Log( sMessage, eAction );

    /// <summary>
    /// Percentages are ignored and 0 is always returned.
    /// </summary>
    public int Progress(int iPercentage) => 0;

    public void SetOption(int _lOption, string _sValue) { }

    private void StartAction(string actionName)
    {
        // A new action becomes a child of the current one, a child of the root when the root has
        // already completed, or the root itself when nothing has started.
        _current = ( _current ?? _root )?.AddChild<ComProgressResultBranch>( actionName ) ?? new ComProgressResultBranch() { Text = actionName };
        _root ??= _current;
    }

    private void CompleteAction(ComProgressResultState state)
    {
        if ( _current == null )
            return;

        _current.State = state;
        var parent = _current.Parent as ComProgressResultBranch;
        // Trace: root R completes and its parent is null, so _current becomes null and _rootClosed
        // becomes true. A later WillAction B attaches under R. When B completes, its parent is the
        // closed root, so _current returns to null instead of reopening R. Before R closes,
        // completing a child A moves _current back to R.
        _current = _rootClosed && parent == _root ? null : parent;
        _rootClosed |= _current == null;
    }

    private void Log(string message, ProgressMessageFlagsEnum action)
    {
        // Messages that arrive while no action is open are dropped.
        if ( _current == null )
            return;

        var leaf = _current.AddChild<ComProgressResultLeaf>( message );
        // Any value other than these four, including a combination of flags, throws.
        leaf.State = action switch
        {
            ProgressMessageFlagsEnum.Information => ComProgressResultState.Success,
            ProgressMessageFlagsEnum.Warning      => ComProgressResultState.Warning,
            ProgressMessageFlagsEnum.Error        => ComProgressResultState.Failure,
            ProgressMessageFlagsEnum.Progress     => ComProgressResultState.InProgress,
            _                                     => throw new ArgumentOutOfRangeException( nameof(action), action, null )
        };
    }
}
