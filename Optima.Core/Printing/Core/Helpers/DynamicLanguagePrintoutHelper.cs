/*
 * Builds the dynamic parameter set for a printout and computes each parameter's value and display
 * state. The raw user or data-store parameter string is parsed first. It is then merged with the
 * definition's parameters, and entries from the string replace definition entries with the same
 * key. Each parameter then gets its value from a matching dynamic variable, from the registry, or
 * from its value expression, in that order of preference. After each parameter, the validation,
 * hide, disable, upper-case and format expressions of every parameter are evaluated again. All
 * parsing and evaluation goes through objects created by the injected factory, and the parameter
 * objects are changed in place.
 */
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using System.Collections.Generic;

namespace Optima.Printing.Core.Helpers
{
    internal class DynamicLanguagePrintoutHelper
    {
        private readonly IDynamicLanguageFactory _dynamicLanguageFactory;

        public DynamicLanguagePrintoutHelper(IDynamicLanguageFactory dynamicLanguageFactory)
        {
            _dynamicLanguageFactory = dynamicLanguageFactory;
        }

        /// <summary>
        /// Parses the raw string, merges it with the definition parameters, computes the merged set
        /// in place and returns that same dictionary.
        /// </summary>
        public IDictionary<string, DynamicParameter> GetDynamicParametersForPrintout(
            IDictionary<string, DynamicParameter> dynamicParametersFromDefinition,
            IDictionary<string, DynamicVariable> dynamicVariables,
            string dynamicParametersFromDataStoreRaw,
            bool isStandardDefinitionType,
            int printoutId)
        {
            // Parametry dynamiczne z ciągu przekazywanego przez użytkownika
            var dynamicParametersUserProvided = GetDynamicParametersFromUserProvidedParametersString(dynamicParametersFromDataStoreRaw);
            // Złączenie parametrów dynamicznych z definicji, z magazynu DS i z ciągu podawanego przez użytkownika
            var dynamicParameters = JoinDynamicParameters(dynamicParametersFromDefinition, dynamicParametersUserProvided, dynamicVariables);

            ComputeDynamicParameters(dynamicParameters, dynamicVariables, isStandardDefinitionType, printoutId);

            return dynamicParameters;
        }

        /// <summary>
        /// Keeps a parameter if it is not hidden, or if it is hidden but has a hide expression
        /// other than the literal "1=1". For example, Hidden with HideExpression "X&gt;0" is kept,
        /// Hidden with "1=1" is dropped, and Hidden with null is dropped.
        /// </summary>
        public IDictionary<string, DynamicParameter> GetMissingParametersToBeProvidedByUser(IDictionary<string, DynamicParameter> dynamicParameters)
        {
            var dynamicParametersToBeProvidedByUser = new Dictionary<string, DynamicParameter>();

            foreach (var dynamicParameter in dynamicParameters)
            {
                // Because && binds tighter than ||, this reads as !Hidden || (expression present
                // && expression != "1=1").
                if (!dynamicParameter.Value.Hidden || !string.IsNullOrEmpty(dynamicParameter.Value.HideExpression) && dynamicParameter.Value.HideExpression != "1=1")
                {
                    dynamicParametersToBeProvidedByUser.Add(dynamicParameter.Key, dynamicParameter.Value);
                }
            }

            return dynamicParametersToBeProvidedByUser;
        }

        /// <summary>
        /// A manager is built over the raw string, and the parameters it exposes are returned as
        /// the user-provided set.
        /// </summary>
        private IDictionary<string, DynamicParameter> GetDynamicParametersFromUserProvidedParametersString(string parameters)
        {
            return _dynamicLanguageFactory.CreateDynamicExpressionManager(parameters).DynamicParameters;
        }

        private IDictionary<string, DynamicParameter> JoinDynamicParameters(
            IDictionary<string, DynamicParameter> dynamicParametersFromDefinition,
            IDictionary<string, DynamicParameter> dynamicParametersFromDataStore,
            IDictionary<string, DynamicVariable> dynamicVariables)
        {
            // Entries from the parsed string go in first, so they take precedence over definition
            // entries with the same key.
            var joinedDynamicParameters = new Dictionary<string, DynamicParameter>();
            foreach (var dynamicParameter in dynamicParametersFromDataStore)
            {
                joinedDynamicParameters.Add(dynamicParameter.Key, dynamicParameter.Value);
            }

            foreach (var dynamicParameter in dynamicParametersFromDefinition)
            {
                // A definition parameter is used only when the parsed string has no entry with its
                // key.
                if (!dynamicParametersFromDataStore.ContainsKey(dynamicParameter.Key))
                {
                    // A definition parameter whose key matches a dynamic variable is marked
                    // hidden, because its value is inherited from that variable. This changes the
                    // definition's own object, since the same reference is added to the result.
                    if (dynamicVariables != null && dynamicVariables.ContainsKey(dynamicParameter.Key))
                        dynamicParameter.Value.Hidden = true;

                    if (!joinedDynamicParameters.ContainsKey(dynamicParameter.Key))
                    {
                        joinedDynamicParameters.Add(dynamicParameter.Key, dynamicParameter.Value);
                    }
                }
            }

            return joinedDynamicParameters;
        }

        private void ComputeDynamicParameters(
            IDictionary<string, DynamicParameter> dynamicParameters,
            IDictionary<string, DynamicVariable> dynamicVariables,
            bool isStandard,
            int printoutId)
        {
            // This manager is used only to copy variable values into parameters; expression
            // evaluation creates its own managers.
            var dynamicExpressionManager = _dynamicLanguageFactory.CreateDynamicExpressionManager();

            // Parameters are processed in dictionary enumeration order, so a value expression sees
            // values already computed for parameters earlier in that order.
            foreach (var dynamicParameterIndexed in dynamicParameters)
            {
                var dynamicParameter = dynamicParameterIndexed.Value;
                var computed = false;

                // The variable lookup uses the parameter's Name property, not the dictionary key
                // used during the merge.
                if (!computed && dynamicVariables != null && dynamicVariables.ContainsKey(dynamicParameter.Name))
                {
                    if (dynamicVariables.TryGetValue(dynamicParameter.Name, out var variable))
                    {
                        dynamicExpressionManager.DynVar2DynPar(variable, dynamicParameter);
                        // The parameter is flagged as inherited, and the registry read and
                        // expression evaluation below are skipped for it.
                        dynamicParameter.ValueSetByInheritance = true;
                        computed = true;
                    }
                }

                if (!computed && dynamicParameter.ValueReadFromRegistry)
                {
                    // Registry reads use the "Wydruki" section, the standard-definition flag and
                    // the printout id.
                    dynamicParameter.ReadValueFromRegistry("Wydruki", isStandard, false, printoutId);
                }

                // The value expression is evaluated only when the parameter was not inherited,
                // ValueReadFromRegistrySet is false and the expression contains parameter calls.
                // This keeps a registry value from being overwritten.
                if (!computed && !dynamicParameter.ValueReadFromRegistrySet && dynamicParameter.ValueExpressionContainsParametersCalls)
                {
                    dynamicParameter.Value = ObliczWyrazenie(dynamicParameter.ValueExpression, dynamicParameters);

                    // For date, time and date-time parameters, the computed value is wrapped as
                    // Cla2DateTime(value) and evaluated again with the variables. The result is
                    // then converted to DateTime; a null value produces the text "Cla2DateTime()".
                    if ((dynamicParameter.ValueType == DynamicParameterValueType.TypeDateTime
                        || dynamicParameter.ValueType == DynamicParameterValueType.TypeDate
                        || dynamicParameter.ValueType == DynamicParameterValueType.TypeTime))
                    {
                        var dynamicExpression = _dynamicLanguageFactory.CreateDynamicExpression();
                        dynamicExpression.DynamicVariables = dynamicVariables;

                        dynamicParameter.DateTimeValue = System.Convert.ToDateTime(dynamicExpression.Evaluate("Cla2DateTime(" + dynamicParameter.Value?.ToString() + ")", dynamicVariables, false));
                    }
                }

                // Runs after every parameter rather than once at the end, so dependent expressions
                // see each new value. With 10 parameters, this means 10 full passes over all 10.
                RecalculateDynamicParameterExpressions(dynamicParameters, dynamicVariables);
            }
        }

        private void RecalculateDynamicParameterExpressions(
            IDictionary<string, DynamicParameter> dynamicParameters,
            IDictionary<string, DynamicVariable> dynamicVariables)
        {
            // One counter list is shared by all format computations in this pass, whereas
            // ObliczWyrazenie creates a new list for each call.
            var recalculationsCounter = new List<int>();
            foreach (var dynamicParameterIndexed in dynamicParameters)
            {
                var dynamicParameter = dynamicParameterIndexed.Value;

                // Each boolean expression is evaluated against the current parameter values only;
                // the dynamic variables are not passed in.
                if (dynamicParameter.ValidationExpression != null)
                    dynamicParameter.ValidationResult = ObliczWyrazenieBool(dynamicParameter.ValidationExpression, dynamicParameters);
                if (dynamicParameter.HideExpression != null)
                    dynamicParameter.Hidden = ObliczWyrazenieBool(dynamicParameter.HideExpression, dynamicParameters);
                if (dynamicParameter.DisableExpression != null)
                    dynamicParameter.Disabled = ObliczWyrazenieBool(dynamicParameter.DisableExpression, dynamicParameters);
                if (dynamicParameter.UpperCaseExpression != null)
                    dynamicParameter.UpperCase = ObliczWyrazenieBool(dynamicParameter.UpperCaseExpression, dynamicParameters);

                // A new manager is created for each parameter, with the variables attached, for
                // format computation.
                var dynamicExpressionManager = _dynamicLanguageFactory.CreateDynamicExpressionManager();
                dynamicExpressionManager.DynamicVariables = dynamicVariables;

                // With no FormatExpression, the current Format text is itself run through
                // ComputeExpressionsOnly and replaced by the result.
                if (dynamicParameter.FormatExpression != null)
                    dynamicParameter.Format = dynamicExpressionManager.ComputeExpressionsOnly(dynamicParameter.FormatExpression, dynamicParameters, recalculationsCounter);
                else
                    dynamicParameter.Format = dynamicExpressionManager.ComputeExpressionsOnly(dynamicParameter.Format, dynamicParameters, recalculationsCounter);
            }
        }

        /// <summary>
        /// Returns an empty string for a null expression. Otherwise it returns the manager's
        /// computed value, typed as object.
        /// </summary>
        private object ObliczWyrazenie(string str, IDictionary<string, DynamicParameter> dynamicParameters)
        {
            var result = string.Empty;

            if (str == null)
                return result;

            var dynamicExpressionManager = _dynamicLanguageFactory.CreateDynamicExpressionManager();
            var recalculationsCounter = new List<int>();
            result = dynamicExpressionManager.Compute(str, dynamicParameters, recalculationsCounter);

            return result;
        }

        private bool ObliczWyrazenieBool(string str, IDictionary<string, DynamicParameter> dynamicParameters)
        {
            // A null expression counts as true; any other expression is evaluated by a new
            // manager.
            return str == null || _dynamicLanguageFactory.CreateDynamicExpressionManager().ComputeBool(str, dynamicParameters);
        }
    }
}
