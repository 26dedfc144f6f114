// Stand-in for the InsERT GT program: a line of a decree, the amount posted to an account.
namespace InsertGT
{
    public class GtDekretPozycja
    {
        public string Konto { get; set; }
        public decimal KwotaPln { get; set; }
        public decimal KwotaWaluta { get; set; }
        public string Opis { get; set; }
    }
}
