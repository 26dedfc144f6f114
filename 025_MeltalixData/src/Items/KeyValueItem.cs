namespace Meltalix.Data.Items
{
    /// <summary>
    /// A key and its display value.
    /// </summary>
    public class KeyValueItem
    {
        public object Key { get; set; }
        public string Value { get; set; } = string.Empty;

        public override string ToString()
        {
            return Value;
        }
    }
}
