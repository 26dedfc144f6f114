/*
 * Numbers the scopes a dynamic variable can belong to, as offsets from the bases in
 * DynamicVariableValueRangeType.
 */
namespace Optima.Utils.DynamicLanguage.DynamicVariables
{
    public enum DynamicVariableValueRange
    {
        /// <summary>
        /// Global is 0, Local is 100 and Runtime is 1000. So GlobalOther is 99, LocalOther is 999
        /// and RuntimeOther is 9999, and each group stays below the next base.
        /// </summary>
        Global = DynamicVariableValueRangeType.Global,
          GlobalApp = Global + 1,
          GlobalLogon = Global + 3,
          GlobalDB = Global + 4,
          GlobalFirmStempel = Global + 5,
          GlobalKsg = Global + 6,
          GlobalPla = Global + 7,
          GlobalOther = Global + 99,
        Local = DynamicVariableValueRangeType.Local,
          LocalPredefined = Local + 1,
          LocalDedicatedRecBuf = Local + 2,
          LocalDedicated = Local + 3,
          FunctionLocal_Writable_Returned = Local + 4,
          FunctionLocal_Readonly_NotReturned = Local + 5,
          LocalOther = Local + 899,
        Runtime = DynamicVariableValueRangeType.Runtime,
          RuntimeFilters = Runtime + 1,
          RuntimeSortOrder = Runtime + 2,
          RuntimeOther = Runtime + 8999,
          /// <summary>
          /// The name 011 uses for a variable set for one run.
          /// </summary>
          ExecutionVariable = Runtime
    }
}
