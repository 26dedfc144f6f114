/*
 * VAT register line bound to the program object, whose rate list and "OdliczeniaVAT" property it
 * reads. Construction preselects the 23% rate. Turning OdwrotneObciazenie on switches the line to
 * the "NP" rate and to the deduction entry named "Nie". Rate changes go through the inherited
 * IDStawkaVat setter, so they recalculate amounts and raise events.
 */
using Common.Enums;
using Meltalix.Data.Events;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.Properties;
using MeltalixOCR.DaneFaktury;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meltalix.Data.ProgramFkItems
{
    public class PozycjaClass : PozycjaVatBase
    {
        private bool odwrotne_obciazenie;
        readonly IProgramFKClass optima;

        public String Kategoria { set; get; } = String.Empty;
        public String KategoriaOpis { set; get; } = String.Empty;
        public String Kategoria2 { set; get; } = String.Empty;
        public String KategoriaOpis2 { set; get; } = String.Empty;
        /// <summary>
        /// Column, kind and deduction IDs start at 3, 1 and 1. Only OdliczeniaID is changed by code
        /// in this class.
        /// </summary>
        public int KolumnaID { set; get; } = 3;
        public int RodzajID { set; get; } = 1;
        public int OdliczeniaID { set; get; } = 1;

        /// <summary>
        /// Picks the first rate whose Wartosc is 23. If none exists, IDStawkaVat keeps its default
        /// of 0 and no recalculation runs.
        /// </summary>
        public PozycjaClass(IProgramFKClass optima) : base(optima.NazwyStawekVat)
        {
            this.optima = optima;
            var stawka = optima.NazwyStawekVat.FirstOrDefault(s => s.Wartosc == 23);
            if (stawka != null)
            {
                IDStawkaVat = stawka.ID;
            }
        }

        /// <summary>
        /// Only setting true triggers the switch. Setting false stores the flag but leaves the rate
        /// and OdliczeniaID as they were.
        /// </summary>
        public Boolean OdwrotneObciazenie
        {
            get { return odwrotne_obciazenie; }
            set
            {
                odwrotne_obciazenie = value;
                if (odwrotne_obciazenie)
                {
                    OdwrotneObciazenieCalculate();
                }
            }
        }

        private void OdwrotneObciazenieCalculate()
        {
            // Matches the rate name with case ignored through ToUpper, so "np" also counts. With
            // no such rate, both the rate and the deduction stay unchanged.
            var stawka = optima.NazwyStawekVat.FirstOrDefault(s => s.Nazwa.ToUpper() == "NP");
            if (stawka == null)
            {
                return;
            }
            this.IDStawkaVat = stawka.ID;

            // The deduction is the first entry named exactly "Nie" in the program's
            // "OdliczeniaVAT" list. Its Wartosc becomes OdliczeniaID.
            var odlicz = optima.GetPropertyValue<List<Common.FK.Items.DaneClass>>("OdliczeniaVAT").FirstOrDefault(g => g.Nazwa == "Nie");
            if (odlicz == null)
            {
                return;
            }
            this.OdliczeniaID = odlicz.Wartosc;
        }
    }
}
