/*
 * Collects one DeklStatus per declaration kind for a firm, together with the program object passed
 * in. Each property gets its own DeklStatus instance, so setting a flag on one never touches
 * another. The program reference is kept only for derived classes to use.
 */
using Common.Enums;
using Meltalix.Data.Items;
using Meltalix.Data.Interfaces;

namespace Meltalix.Data.Items
{
    public class DeklaracjaCore : IDekalracjeFK
    {
        /// <summary>
        /// Set once in the constructor and never reassigned here.
        /// </summary>
        protected IProgramFKClass program;

        /// <summary>
        /// Each status is tagged with a register type at creation: Pit4, ZusDRA and PPK use
        /// Rejestr_PIT4, and every other property uses Rejestr_VAT7. A setter can swap in a
        /// different DeklStatus, with a different Typ.
        /// </summary>
        public DeklStatus Vat7 { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus Pit4 { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_PIT4);
        public DeklStatus Pit5 { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus Vat27 { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus Pit5L { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus VatUE { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus Jpk { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        /// <summary>
        /// Jednolity Plik Kontrolny VAT 7
        /// </summary>
        public DeklStatus JpkV7 { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus Vat9M { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus ZusDRA { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_PIT4);
        public DeklStatus PPK { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_PIT4);
        public DeklStatus VIU_DO { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        public DeklStatus VAT8 { set; get; } = new DeklStatus(TypDeklaracjiDzialFirmy.Rejestr_VAT7);
        

        public DeklaracjaCore(IProgramFKClass program)
        {
            this.program = program;
        }
    }
}
