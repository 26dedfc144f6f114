namespace Meltalix.Data.Items
{
    /// <summary>
    /// A user (operator) of the accounting program, by its name.
    /// </summary>
    public class UserFkItem
    {
        public string Value { get; set; } = string.Empty;

        public override string ToString()
        {
            return Value;
        }
    }
}
