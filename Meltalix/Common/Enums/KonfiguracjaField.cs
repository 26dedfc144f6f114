namespace Common.Enums
{
    /// <summary>
    /// Keys of the settings kept in the program database.
    /// </summary>
    public enum KonfiguracjaField
    {
        FaktobotCennik,
        FaktobotFkGlownaBaza,
        INSERT_NEXO_CONNECTION_STRING,
        /// <summary>
        /// Address of the web scan service.
        /// </summary>
        SCAN_SERVICE_URL,
        /// <summary>
        /// The KSeF environment (a ConnectionMode name); production when not set.
        /// </summary>
        KSEF_CONNECTION_MODE,
        /// <summary>
        /// Cost of an hour of EVA's checking work.
        /// </summary>
        KOSZT_PRACY_EVA
    }
}
