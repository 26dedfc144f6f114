namespace Meltalix.Data.Events
{
    /// <summary>
    /// Handlers receive the change as a PozycjaValueChange argument.
    /// </summary>
    public delegate void PozycjaValueChangeDelegate(PozycjaValueChange e);
}
