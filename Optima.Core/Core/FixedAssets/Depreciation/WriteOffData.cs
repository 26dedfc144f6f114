namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// A month's write-off: its base and value, and whether a computer worked it out.
    /// </summary>
    public class WriteOffData
    {
        public WriteOffData()
        {
        }

        public WriteOffData(decimal valueBase, decimal value)
        {
            ValueBase = valueBase;
            Value = value;
        }

        public decimal ValueBase { get; }
        public decimal Value { get; }
        public bool Computed { get; private set; }

        public WriteOffData ForceComputed()
        {
            Computed = true;
            return this;
        }
    }
}
