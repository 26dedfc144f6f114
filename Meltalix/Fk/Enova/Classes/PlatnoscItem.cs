using Common.FK.Items;
using System;

namespace Fk.Enova.Classes
{
    /// <summary>
    /// A payment of an enova VAT register document: amount, due date, payment method and the cash
    /// desk or bank account evidence (Wartosc of each is its id in enova).
    /// </summary>
    public class PlatnoscItem
    {
        public PlatnoscRodzaj Rodzaj { get; set; }
        public decimal Kwota { get; set; }
        public DateTime Termin { get; set; }
        public DaneClass SposobZaplaty { get; set; }
        public DaneClass EwidencjaSP { get; set; }
    }
}
