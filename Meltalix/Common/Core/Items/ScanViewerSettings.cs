namespace Common.Core.Items
{
    /// <summary>
    /// Settings of the document window a checked invoice was committed from; the module keeps the
    /// last ones.
    /// </summary>
    public class ScanViewerSettings
    {
    }
}
