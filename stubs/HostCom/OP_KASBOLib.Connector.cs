// Stand-in for the accounting host's COM automation API, library OP_KASBOLib: the bank/cash event (a
// payment due or made in the payment schedule) as the desktop program's connector posts and reads it.
// Objects keep what is set on them.
using System;
using CDNHeal;

namespace OP_KASBOLib
{
    public partial interface IZdarzenieKB
    {
        int ID { get; }
        IKontrahent Podmiot { get; set; }
        string NumerDokumentu { get; set; }
        DateTime DataDok { get; set; }
        DateTime Termin { get; set; }
        /// <summary>1: an income (receivable), -1: an expense (liability).</summary>
        int Kierunek { get; set; }
        decimal Kwota { get; set; }
        /// <summary>The part of Kwota settled so far, and the day it was settled.</summary>
        decimal KwotaRoz { get; set; }
        DateTime? DataRoz { get; set; }
        /// <summary>The register entry (VaN_VaNID) the event pays.</summary>
        int DokumentID { get; set; }
    }

    public partial class ZdarzenieKB
    {
        public IKontrahent Podmiot { get; set; }
        public string NumerDokumentu { get; set; } = string.Empty;
        public DateTime DataDok { get; set; }
        public DateTime Termin { get; set; }
        public int Kierunek { get; set; } = 1;
        public decimal Kwota { get; set; }
        public decimal KwotaRoz { get; set; }
        public DateTime? DataRoz { get; set; }
        public int DokumentID { get; set; }
    }
}
