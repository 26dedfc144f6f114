/*
 * Holds the three IPrintoutParameters values, set once by a derived constructor without null
 * checks. Only the references are read-only: the DynamicVariables dictionary stays mutable, and
 * PrintoutBase adds and updates entries in it.
 */
using Optima.Printing.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using System.Collections.Generic;

namespace Optima.Printing.Abstractions.Printouts
{
    public abstract class PrintoutParametersBase : IPrintoutParameters
    {
        protected PrintoutParametersBase(DataStoreDatabaseInfo dataStoreDatabaseInfo, PrintoutDefinitionInfo printoutDefinitionInfo, IDictionary<string, DynamicVariable> dynamicVariables)
        {
            DataStoreDatabaseInfo = dataStoreDatabaseInfo;
            PrintoutDefinitionInfo = printoutDefinitionInfo;
            DynamicVariables = dynamicVariables;
        }

        public DataStoreDatabaseInfo DataStoreDatabaseInfo { get; }

        public PrintoutDefinitionInfo PrintoutDefinitionInfo { get; }

        public IDictionary<string, DynamicVariable> DynamicVariables { get; }
    }
}
