/*
 * Checks a nexo connection for tax declarations and holds a status for each declaration kind
 * behind the IDekalracjeFK contract. The status values are stored by the base class, and the
 * explicit interface properties pass reads and writes through to it. LoadDeklaracje looks up the
 * first declaration named VAT-7 whose period starts at start and ends at stop.
 */
using Common.Enums;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Sfera;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB;
using System;

namespace Fk.InsertNexo
{
    public class InsertNexoDekalracje : DeklaracjaCore, IDekalracjeFK
    {
        /// <summary>
        /// Casts the base class's program reference to InsertNexoClass on every access, so a
        /// program of any other type makes the cast throw InvalidCastException.
        /// </summary>
        InsertNexoClass Nexo { get { return (InsertNexoClass)program; } }

        public InsertNexoDekalracje(IProgramFKClass program) : base(program)
        {
            
        }

        public void LoadDeklaracje(DateTime start, DateTime stop, string klient)
        {
            // Both period dates must be exactly equal, so a period boundary that carries a time of
            // day will not match.
            var v7 = Nexo.Sfera.Deklaracje().Dane.Pierwszy(d => d.Nazwa == "VAT-7" && d.Okres.DataPoczatkowa == start && d.Okres.DataKoncowa == stop);
        }

        #region IDekalracjeFK Members

        /// <summary>
        /// These properties hold no state of their own, so code using the interface and code using
        /// the base type see the same value.
        /// </summary>
        DeklStatus IDekalracjeFK.Vat7 { get => base.Vat7; set => base.Vat7 = value; }
        DeklStatus IDekalracjeFK.Pit4 { get => base.Pit4; set => base.Pit4 = value; }
        DeklStatus IDekalracjeFK.Pit5 { get => base.Pit5; set => base.Pit5 = value; }
        DeklStatus IDekalracjeFK.Vat27 { get => base.Vat27; set => base.Vat27 = value; }
        DeklStatus IDekalracjeFK.Pit5L { get => base.Pit5L; set => base.Pit5L = value; }
        DeklStatus IDekalracjeFK.VatUE { get => base.VatUE; set => base.VatUE = value; }        
        DeklStatus IDekalracjeFK.Jpk { get => base.Jpk; set => base.Jpk = value; }
        DeklStatus IDekalracjeFK.JpkV7 { get => base.JpkV7; set => base.JpkV7 = value; }
        DeklStatus IDekalracjeFK.Vat9M { get => base.Vat9M; set => base.Vat9M = value; }
        DeklStatus IDekalracjeFK.ZusDRA { get => base.ZusDRA; set => base.ZusDRA = value; }
        DeklStatus IDekalracjeFK.PPK { get => base.PPK; set => base.PPK = value; }
        DeklStatus IDekalracjeFK.VIU_DO { get => base.VIU_DO; set => base.VIU_DO = value; }
        DeklStatus IDekalracjeFK.VAT8 { get => base.VAT8; set => base.VAT8 = value; }

        #endregion
    }
}
