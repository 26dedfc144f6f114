namespace Common.Enums
{
    /// <summary>
    /// State of a Windows service the program relies on.
    /// </summary>
    public enum StatusWinService
    {
        API_RUNNING,
        API_STOPPED,
        API_NOT_INSTALLED
    }
}
