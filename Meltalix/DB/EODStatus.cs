namespace Meltalix.DB
{
    /// <summary>
    /// Acceptance state of a document in the electronic document flow (EOD).
    /// </summary>
    public enum EODStatus
    {
        NotVerified
    }
}
