namespace Common.Enums
{
    /// <summary>
    /// How many months back the payment ranking looks; the value is the number of months.
    /// </summary>
    public enum PayRankMiesiaceWstecz
    {
    }
}
