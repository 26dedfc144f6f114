// Stand-in for the accounting host's COM automation API, library OP_KASBOLib: a document's payment
// and the advance payments (Zaliczki) settled on it, as the e-invoice (KSeF) export reads them.
using System;
using CDNHeal;

namespace OP_KASBOLib
{
    public partial interface IPlatnoscDokumentu
    {
        IFormaPlatnosci FormaPlatnosci { get; set; }
        IWaluta Waluta { get; set; }
        decimal KwotaCalkowita { get; set; }
        decimal SumaKwotRoz { get; set; }
    }

    public class PlatnoscDokumentu : IPlatnoscDokumentu
    {
        public IFormaPlatnosci FormaPlatnosci { get; set; }
        public IWaluta Waluta { get; set; }
        public decimal KwotaCalkowita { get; set; }
        public decimal SumaKwotRoz { get; set; }
    }

    public partial interface IZaliczka
    {
        int BZpID { get; set; }
        DateTime DataDok { get; set; }
        decimal Kwota { get; set; }
    }

    public partial class Zaliczka
    {
        public int BZpID { get; set; }
        public DateTime DataDok { get; set; }
        public decimal Kwota { get; set; }
    }
}
