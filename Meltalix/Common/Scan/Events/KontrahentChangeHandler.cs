namespace Common.Scan.Events
{
    /// <summary>
    /// Handles a change of the chosen contractor.
    /// </summary>
    public delegate void KontrahentChangeHandler(KontrahentChangeEvent e);
}
