/*
 * Returns, asynchronously, a string result calculated from a declaration type, a version and input
 * text.
 */
namespace Optima.Core.Abstractions
{
    public interface IDeclarationsApiService
    {
        Task<string> Calculate(int declarationType, int declarationVersion, string inputData);
    }
}
