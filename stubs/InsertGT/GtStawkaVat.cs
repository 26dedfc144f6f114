// Stand-in for the InsERT GT program: a VAT rate of its list.
namespace InsertGT
{
    public class GtStawkaVat
    {
        public int Id { get; set; }
        public string Symbol { get; set; }
        public decimal Stawka { get; set; }
    }
}
