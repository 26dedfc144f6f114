namespace Optima.Core.Declarations.Calculate.Resources
{
    /// <summary>
    /// The wrappers are created once per service instance and reused for every message.
    /// </summary>
    public class DeclarationCalculationResourceService : IDeclarationCalculationResourceService
    {
        public DeclarationCalculationInformationWrapper Info { get; } = new();
        public DeclarationCalculationErrorWrapper Error { get; } = new();
        public DeclarationCalculationWarningWrapper Warn { get; } = new();
    }
}
