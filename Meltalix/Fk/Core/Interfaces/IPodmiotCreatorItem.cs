namespace Fk.Core.Interfaces
{
    /// <summary>
    /// Creates contractors in the accounting program.
    /// </summary>
    public interface IPodmiotCreatorItem : ICreatorItem
    {
    }
}
