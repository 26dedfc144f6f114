namespace Common.Enums
{
    /// <summary>
    /// Kind of contractor: a company or a private person.
    /// </summary>
    public enum TypPodmiotu
    {
        Firma,
        OsobaFizyczna
    }
}
