using Common.Enums;
using Meltalix.Data.Interfaces;
using System;

namespace Common.Scan
{
    /// <summary>
    /// What a posting control of the document window is made from: the signed-in program, the kind
    /// of register and how the document is entered.
    /// </summary>
    public class FkViewParams
    {
        public IProgramFKClass ProgramFk { get; set; }
        public TypRejestru TypRejestru { get; set; }
        /// <summary>
        /// The document is new to the program and may be saved there; false opens a posted one.
        /// </summary>
        public bool Edit { get; set; }
        public bool FastInput { get; set; }
        /// <summary>
        /// A category's split deduction divides the lines it is set on.
        /// </summary>
        public bool OdwzorowanieKategorii { get; set; }
        /// <summary>
        /// The month the module works in; a VAT period outside it is asked about.
        /// </summary>
        public DateTime OkresRoboczy { get; set; }
    }
}
