namespace Meltalix.Data.Items
{
    /// <summary>
    /// An id and its display value; the id type depends on the accounting program.
    /// </summary>
    public class ValueItem
    {
        public object Id { get; set; }
        public string Value { get; set; } = string.Empty;

        public ValueItem()
        {
        }

        public ValueItem(object id, string value)
        {
            Id = id;
            Value = value;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
