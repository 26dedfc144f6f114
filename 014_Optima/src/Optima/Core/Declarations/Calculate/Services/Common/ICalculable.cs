namespace Optima.Core.Declarations.Calculate.Services.Common
{
    /// <summary>
    /// A declaration kind that IDeclarationCalculator can calculate.
    /// </summary>
    public interface ICalculable
    {
    }
}
