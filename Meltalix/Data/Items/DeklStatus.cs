/*
 * Pairs a declaration flag with the register type it belongs to.
 */
using Common.Enums;

namespace Meltalix.Data.Items
{
    public class DeklStatus
    {
        public BoolDeklFlag Flag {set;get;}

        /// <summary>
        /// Fixed by the constructor, while Flag stays freely settable.
        /// </summary>
        public TypDeklaracjiDzialFirmy Typ { private set; get; }

        public DeklStatus(TypDeklaracjiDzialFirmy typ)
        {
            this.Typ = typ;
        }
    }
}
