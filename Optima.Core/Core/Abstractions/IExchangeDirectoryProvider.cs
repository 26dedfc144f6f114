/*
 * Supplies an exchange directory path as a single string through one method.
 */
namespace Optima.Core.Abstractions
{
    public interface IExchangeDirectoryProvider
    {
        string GetExchangeDirectory();
    }
}
