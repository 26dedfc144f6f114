namespace Common.Enums
{
    /// <summary>
    /// The statutory interest the automatic invoice charges on overdue settlements.
    /// </summary>
    public enum FaktobotTypOdsetek
    {
        nieprawo_art20a_przepisy_obecne,
        umowna_art481_przepisy_obecne
    }
}
