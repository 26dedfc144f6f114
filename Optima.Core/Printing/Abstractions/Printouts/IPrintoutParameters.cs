/*
 * Inputs a printout needs: data store and definition info plus named dynamic variables, a
 * dictionary that PrintoutBase both reads and writes.
 */
using Optima.Printing.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using System.Collections.Generic;

namespace Optima.Printing.Abstractions.Printouts
{
    public interface IPrintoutParameters
    {
        DataStoreDatabaseInfo DataStoreDatabaseInfo { get; }
        PrintoutDefinitionInfo PrintoutDefinitionInfo { get; }
        IDictionary<string, DynamicVariable> DynamicVariables { get; }
    }
}
