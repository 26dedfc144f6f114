// Stand-in for the accounting host's COM automation API, library CDNRVAT: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNRVAT
{
    public partial interface IVAT
    {
    }

    [ProgId("CDN.RejestryVat")]
    public partial class VAT : HostObject, IVAT
    {
    }

    public partial interface IVATElement
    {
    }

    [ProgId("CDN.VATElement")]
    public partial class VATElement : HostObject, IVATElement
    {
    }

    public partial interface IKatStawkaVAT
    {
    }

    [ProgId("CDN.KatStawkiVAT")]
    public partial class KatStawkaVAT : HostObject, IKatStawkaVAT
    {
    }

    public partial interface IEwidencjaDodatkowa
    {
    }

    [ProgId("CDN.EwidencjeDodatkowe")]
    public partial class EwidencjaDodatkowa : HostObject, IEwidencjaDodatkowa
    {
    }

    public partial interface IKwotaDodatkowa
    {
    }

    [ProgId("CDN.KwotyDodatkowe")]
    public partial class KwotaDodatkowa : HostObject, IKwotaDodatkowa
    {
    }
}
