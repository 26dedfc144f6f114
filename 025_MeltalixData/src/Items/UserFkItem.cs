namespace Meltalix.Data.Items
{
    /// <summary>
    /// A user (operator) of the accounting program: its id there and its name.
    /// </summary>
    public class UserFkItem
    {
        public object Id { get; set; }
        public string Value { get; set; } = string.Empty;

        public override string ToString()
        {
            return Value;
        }
    }
}
