// Stand-in for the InsERT GT program: a decree type of its list.
namespace InsertGT
{
    public class GtTypDekretu
    {
        public string Symbol { get; set; }
        public int? TypEwidencji { get; set; }
    }
}
