/*
 * Identifies a printout definition by type and id, and builds a string key from them.
 */
using System;
using Optima.Printing.Enums;

namespace Optima.Printing.Parameters
{
    public class PrintoutDefinitionInfo
    {
        public PrintoutDefinitionInfo(PrintoutDefinitionType type, int id)
        {
            Type = type;
            Id = id;
        }

        public PrintoutDefinitionType Type { get; } 
        public int Id { get; }
        /// <summary>
        /// Standard id 5 gives "S5"; any other type with id 5 gives "U5".
        /// </summary>
        public string UniqueId => Type != PrintoutDefinitionType.Standard ? $"U{Id}" : $"S{Id}";
    }
}
