/*
 * Pairs a ZapisKBItem with an integer Wspolczynnik. Both are set by the constructor and can be
 * changed afterwards.
 */
namespace Meltalix.Data.Items
{
    public class BestZapisKBItem
    {
        public ZapisKBItem ZapisKB { set; get; }
        public int Wspolczynnik { set; get; }

        public BestZapisKBItem(ZapisKBItem zapisKB, int wspolczynnik)
        {
            ZapisKB = zapisKB;
            Wspolczynnik = wspolczynnik;
        }
    }
}
