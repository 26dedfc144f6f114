namespace Meltalix.Data.Items
{
    /// <summary>
    /// Whether an object exists in the accounting program, and its id there when it does.
    /// </summary>
    public class ExistResult
    {
        public bool Exist { get; set; }
        public object ItemId { get; set; }
    }
}
