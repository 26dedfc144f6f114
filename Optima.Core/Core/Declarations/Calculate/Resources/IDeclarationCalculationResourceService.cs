namespace Optima.Core.Declarations.Calculate.Resources
{
    /// <summary>
    /// The messages of the declaration calculation.
    /// </summary>
    public interface IDeclarationCalculationResourceService
    {
        DeclarationCalculationInformationWrapper Info { get; }
        DeclarationCalculationErrorWrapper Error { get; }
        DeclarationCalculationWarningWrapper Warn { get; }
    }
}
