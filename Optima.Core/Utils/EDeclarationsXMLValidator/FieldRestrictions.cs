namespace Optima.Utils.EDeclarationsXMLValidator
{
    /// <summary>
    /// Struktra reprezentuje złączoną liste dozwolonych i niedozwolonych wartości dla pola deklaracji elektornicznej...
    /// </summary>
    public class FieldRestrictions
    {
        /// <summary>
        /// Facet values are kept as text exactly as given, so numeric bounds and lengths have to be
        /// parsed by whoever compares against them.
        /// </summary>
        public string MaxExclusive;
        public string MaxInclusive;
        public string MinExclusive;
        public string MinInclusive;
        public string Length;
        public string MinLength;
        public string MaxLength;
        public string FractionDigits;
        public string TotalDigits;
        public string EnumerationValues;
    }
}
