namespace VinWin.Analizer.Events
{
    /// <summary>
    /// Kind of a line of the debt-collection load log.
    /// </summary>
    public enum LogMessageType
    {
        Message
    }
}
