namespace Meltalix.Data.Items
{
    /// <summary>
    /// Payroll counts of a company for one month: employees, civil-law contracts and owners.
    /// </summary>
    public class KadryIloscPracUmowItem
    {
        public int IloscPracownikow { get; set; }
        public int IloscUmow { get; set; }
        public int Wlasciciele { get; set; }
    }
}
