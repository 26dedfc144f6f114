namespace Common.Enums
{
    /// <summary>
    /// Keys of the settings kept in the program database.
    /// </summary>
    public enum KonfiguracjaField
    {
        FaktobotCennik,
        FaktobotFkGlownaBaza,
        INSERT_NEXO_CONNECTION_STRING
    }
}
