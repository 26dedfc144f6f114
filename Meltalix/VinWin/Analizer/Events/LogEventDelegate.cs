namespace VinWin.Analizer.Events
{
    /// <summary>
    /// Log handlers receive only the event, with no sender argument.
    /// </summary>
    public delegate void LogEventDelegate(LogEvent e);
}
