namespace Common.Scan.Classes
{
    /// <summary>
    /// The cash and bank settlement mode of a working session.
    /// </summary>
    public class RozliczenieKBCore
    {
        public bool IsRozliczKB { get; set; }
    }
}
