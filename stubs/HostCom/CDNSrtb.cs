// Stand-in for the accounting host's COM automation API, library CDNSrtb: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNSrtb
{
    public interface IDokumentST
    {
    }

    [ProgId("CDN.DokumentyST")]
    public class DokumentST : HostObject, IDokumentST
    {
    }

    public interface ISrodekTrwaly
    {
    }

    [ProgId("CDN.SrodkiTrwale")]
    public class SrodekTrwaly : HostObject, ISrodekTrwaly
    {
    }

    public interface IZaklad
    {
    }

    [ProgId("CDN.Zaklady")]
    public class Zaklad : HostObject, IZaklad
    {
    }
}
