// Stand-in for the accounting host's COM automation API, library CDNRVAT: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNRVAT
{
    public interface IVAT
    {
    }

    [ProgId("CDN.RejestryVat")]
    public class VAT : HostObject, IVAT
    {
    }

    public interface IVATElement
    {
    }

    [ProgId("CDN.VATElement")]
    public class VATElement : HostObject, IVATElement
    {
    }

    public interface IKatStawkaVAT
    {
    }

    [ProgId("CDN.KatStawkiVAT")]
    public class KatStawkaVAT : HostObject, IKatStawkaVAT
    {
    }

    public interface IEwidencjaDodatkowa
    {
    }

    [ProgId("CDN.EwidencjeDodatkowe")]
    public class EwidencjaDodatkowa : HostObject, IEwidencjaDodatkowa
    {
    }

    public interface IKwotaDodatkowa
    {
    }

    [ProgId("CDN.KwotyDodatkowe")]
    public class KwotaDodatkowa : HostObject, IKwotaDodatkowa
    {
    }
}
