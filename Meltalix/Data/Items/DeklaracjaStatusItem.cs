/*
 * Holds a declaration type code and its e-filing status text.
 */
using Common.Enums;
using System;

namespace Meltalix.Data.Items
{
    public class DeklaracjaStatusItem
    {
        public Int32 TypDeklaracji { set; get; }

        public String StatusEdek { set; get; } = String.Empty;

        /// <summary>
        /// Prints the raw integer type, then the status, for example "3: text".
        /// </summary>
        public override string ToString()
        {
            return $"{TypDeklaracji}: {StatusEdek}";
        }
    }
}
