/*
 * Gives cascade printouts their own parameter type, which the cascade factory and its service
 * registration use as the generic key, while the base class holds all the state.
 */
using System.Collections.Generic;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Parameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Printing.Cascade.Parameters
{
    /// <summary>
    /// Parameters for a cascade printout; adds nothing to the base class.
    /// </summary>
    public class CascadePrintoutParameters : PrintoutParametersBase
    {
        /// <summary>
        /// All three arguments go to the base unchanged.
        /// </summary>
        public CascadePrintoutParameters(
            DataStoreDatabaseInfo dataStoreDatabaseInfo,
            PrintoutDefinitionInfo printoutDefinitionInfo,
            IDictionary<string, DynamicVariable> dynamicVariables
        ) : base(dataStoreDatabaseInfo, printoutDefinitionInfo, dynamicVariables)
        {
        }
    }
}
