namespace Common.Konektor.Events
{
    /// <summary>
    /// Handlers get the raising object and its InfoEvent.
    /// </summary>
    public delegate void InfoEventHandler(object sender, InfoEvent e);
}
