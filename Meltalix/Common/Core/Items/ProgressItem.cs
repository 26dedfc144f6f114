namespace Common.Core.Items
{
    /// <summary>
    /// One progress report of a background worker.
    /// </summary>
    public class ProgressItem
    {
        public string Message { get; set; } = string.Empty;
        public int Value { get; set; }
        public int MaxValue { get; set; }
        public bool IsEnd { get; set; }
        public bool IsError { get; set; }
    }
}
