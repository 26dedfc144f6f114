namespace Common.Scan.Classes
{
    /// <summary>
    /// A folder of a client's documents of one kind.
    /// </summary>
    public class ClientPath
    {
        /// <summary>
        /// Where new scans wait for the OCR.
        /// </summary>
        public string TmpDirFull { get; set; }
    }
}
