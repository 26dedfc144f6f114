using System.Collections.Generic;
using Priteno.Printing.Abstractions.Printouts;
using Priteno.Printing.Parameters;
using Priteno.Utils.DynamicLanguage.DynamicVariables;

namespace Priteno.Printing.Cascade.Parameters
{
    /// <summary>
    /// Parameters for a cascade printout; adds nothing to the base class.
    /// </summary>
    public class CascadePrintoutParameters : PrintoutParametersBase
    {
        public CascadePrintoutParameters(
            DataStoreDatabaseInfo dataStoreDatabaseInfo,
            PrintoutDefinitionInfo printoutDefinitionInfo,
            IDictionary<string, DynamicVariable> dynamicVariables
        ) : base(dataStoreDatabaseInfo, printoutDefinitionInfo, dynamicVariables)
        {
        }
    }
}
