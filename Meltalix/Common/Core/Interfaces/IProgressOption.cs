namespace Common.Core.Interfaces
{
    /// <summary>
    /// Marks the parameter object handed to a progress worker.
    /// </summary>
    public interface IProgressOption
    {
    }
}
