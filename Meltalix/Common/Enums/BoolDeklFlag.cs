namespace Common.Enums
{
    /// <summary>
    /// State flag of a declaration.
    /// </summary>
    public enum BoolDeklFlag
    {
    }
}
