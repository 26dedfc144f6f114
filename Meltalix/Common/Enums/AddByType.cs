namespace Common.Enums
{
    /// <summary>
    /// What an import checks to find a contractor already in the accounting program.
    /// </summary>
    public enum AddByType
    {
        CZEK_NIP,
        CZEK_IMIE_NAZWISKO,
        CZEK_AKRONIM
    }
}
