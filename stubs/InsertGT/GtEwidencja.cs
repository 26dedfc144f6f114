// Stand-in for the InsERT GT program: a VAT register (purchase or sales) of its list.
namespace InsertGT
{
    public class GtEwidencja
    {
        public int Id { get; set; }
        public string Nazwa { get; set; }
        public bool Sprzedaz { get; set; }
    }
}
