namespace Meltalix.DB.Model
{
    /// <summary>
    /// Where a user signed in from: the program itself or remotely.
    /// </summary>
    public enum LoginType
    {
        MeltalixMelvaRen,
        WTF
    }
}
