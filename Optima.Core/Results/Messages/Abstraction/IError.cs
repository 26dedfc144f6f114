namespace Optima.Results.Messages.Abstraction
{
    /// <summary>
    /// A message that makes a Result fail.
    /// </summary>
    public interface IError : IOptimaResultMessage
    {
    }
}
