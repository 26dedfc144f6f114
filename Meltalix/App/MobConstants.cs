namespace Meltalix.App
{
    using System;
    using System.IO;

    /// <summary>
    /// Properties recompute their paths on every read, so the current user's folders and base
    /// directory are picked up at each access. The per-user folder lives under the roaming
    /// application data folder, as do the program's data and grid layouts. Tool folders sit next to
    /// the executable.
    /// </summary>
    public static class MobConstants
    {
        /// <summary>
        /// Name of this application.
        /// </summary>
        public const String APPLICATION_NAME = "MELTALIX";

        /// <summary>
        /// Start app directory.
        /// </summary>
        public static String START_APP_PATH => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Logged user path;
        /// </summary>
        public static String PROGRAM_DATA_USER_DIR => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APPLICATION_NAME);

        /// <summary>
        /// Program data directory, one the user can write.
        /// </summary>
        public static String PROGRAM_DATA_DIR => PROGRAM_DATA_USER_DIR;

        /// <summary>
        /// Grid views directory.
        /// </summary>
        public static String GridViewPath => Path.Combine(PROGRAM_DATA_DIR, "GridsView");

        /// <summary>
        /// Tesseract directory.
        /// </summary>
        public static String TESSERACT_DIR => Path.Combine(START_APP_PATH, "Tesseract");

        /// <summary>
        /// GhostScript directory.
        /// </summary>
        public static String GHOSTSCRIPT_DIR => Path.Combine(START_APP_PATH, "gs");

        /// <summary>
        /// Date format.
        /// </summary>
        public static String DATE_FORMAT => "yyyy-MM-dd";

        /// <summary>
        /// Help Link.
        /// </summary>
        public static String HELP_LINK => "https://helpdesk.example/online/meltalix";

        /// <summary>
        /// The trailing slash keeps the last segment when a relative path is resolved against this
        /// address.
        /// </summary>
        public static String UPDATE_URL => "https://meltalix.example/meltalix_update/";

        /// <summary>
        /// Service-account sign-in for the assistant API, sent as a user and password pair.
        /// </summary>
        public static String EvaApiUser => "api-user@meltalix.example";
        public static String EvaApiPassword => "<EVA_API_PASSWORD>";
    }
}
