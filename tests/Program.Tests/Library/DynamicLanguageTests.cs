/*
 * Runs the dynamic language through the factory the container builds, with one TestHandler
 * registered as both the parameter handler and the expression handler. The tests cover parameter
 * macros substituted into a braced expression, arithmetic precedence, conditions over texts and
 * dates, parse errors, and each kind of parameter macro.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Optima.Utils;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using Xunit;

namespace Program.Tests.Library
{
    public class DynamicLanguageTests
    {
        private readonly IDynamicLanguageFactory factory;
        /// <summary>
        /// Kept as a field so tests can fill its DropdownItems after the factory is built, since
        /// the container holds this same instance.
        /// </summary>
        private readonly TestHandler handler = new TestHandler();

        public DynamicLanguageTests()
        {
            factory = new ServiceCollection()
                .AddSingleton<IDynamicParameterHandler>(handler)
                .AddSingleton<IDynamicExpressionHandler>(handler)
                .AddDynamicLanguageServices()
                .BuildServiceProvider()
                .GetRequiredService<IDynamicLanguageFactory>();
        }

        [Fact]
        public void Compute_SubstitutesParametersAndEvaluatesTheExpressionWithVariables()
        {
            var variables = new Dictionary<string, DynamicVariable>
            {
                ["CENA"] = new DynamicVariable("CENA", "12.5", DynamicVariableValueType.DecimalNumber),
            };
            // The macros give ILOSC the default 4 and NAZWA 'Jan'. Then 4 × 12.5 = 50.0, so the
            // expected 57.0 needs OperatorId() to add 7.
            var source = "@PAR ?@N-10|ILOSC|Ilość:4@? PAR@@PAR ?@S20|NAZWA|Nazwa:'Jan'@? PAR@" +
                         "{'Pan ' & ??NAZWA & ': ' & (??ILOSC * CENA + OperatorId())}";

            var result = factory.CreateDynamicExpressionManager(source, variables).Compute(source);

            Assert.Equal("Pan Jan: 57.0", result);
        }

        /// <summary>
        /// Left associativity shows in 10 - 4 - 3 = 3 (not 9) and in 20 / 4 / 5 = 1, to which 7 % 4
        /// = 3 is added for 4.
        /// </summary>
        [Theory]
        [InlineData("2 + 3 * 4", 14)]
        [InlineData("(2 + 3) * 4", 20)]
        [InlineData("10 - 4 - 3", 3)]
        [InlineData("-2 * 3 + 10", 4)]
        [InlineData("20 / 4 / 5 + 7 % 4", 4)]
        public void Evaluate_KeepsOperatorPrecedenceAndLeftAssociativity(string expression, int expected)
        {
            Assert.Equal((decimal)expected, factory.CreateDynamicExpression().Evaluate(expression, null, false));
        }

        /// <summary>
        /// AND binds tighter than OR, so the first case reads 1=1 OR (1=0 AND 1=0). Date(1, 5,
        /// 2020) is 5 January here, in the order that Date(2, 1, 2017) giving 2017-02-01 shows.
        /// eDataDok is that day, so &gt;= holds and &gt; '2020-01-05' does not. An empty condition
        /// counts as true.
        /// </summary>
        [Theory]
        [InlineData("1=1 OR 1=0 AND 1=0", true)]
        [InlineData("NOT 2=3", true)]
        [InlineData("'abc' <> 'abd' AND 'x' & 'y' = 'xy'", true)]
        [InlineData("eDataDok >= Date(1, 5, 2020) AND eDataDok < Today()", true)]
        [InlineData("eDataDok > '2020-01-05'", false)]
        [InlineData("", true)]
        public void EvaluateCondition_ComparesTextsNumbersAndDates(string condition, bool expected)
        {
            // The key is upper case while the conditions write eDataDok, and the variable is still
            // found.
            var variables = new Dictionary<string, DynamicVariable>
            {
                ["EDATADOK"] = new DynamicVariable("eDataDok", new DateTime(2020, 1, 5), DynamicVariableValueType.Date),
            };

            Assert.Equal(expected, factory.CreateDynamicExpression(condition, variables).EvaluateCondition(condition));
        }

        [Theory]
        [InlineData("1 +", "Niedokończone wyrażenie")]
        [InlineData("(1 + 2", "Niedokończone wyrażenie")]
        [InlineData("'abc", "Brakujący apostrof")]
        [InlineData("1 + #2", "Nieoczekiwany znak '#'")]
        [InlineData("Nieznana + 1", "nieoczekiwana fraza 'Nieznana'")]
        [InlineData("1 2", "nieoczekiwana fraza '2'")]
        public void Evaluate_ReportsParseErrors(string expression, string message)
        {
            var expr = factory.CreateDynamicExpression();

            // With the flag false, Evaluate throws and also leaves the message in
            // TemporaryCalculations.
            var ex = Assert.Throws<ArgumentException>(() => expr.Evaluate(expression, null, false));

            Assert.Contains(message, ex.Message);
            Assert.Equal(ex.Message, expr.TemporaryCalculations);
            // With the flag true, the same input reports the failure through success instead of
            // throwing.
            expr.Evaluate(expression, null, true, out var success);
            Assert.False(success);
        }

        /// <summary>
        /// Names come out upper case (Flaga gives FLAGA). In the last case the name is taken from
        /// the label, and the | inside the quoted default does not split the macro. O(Tak:1|Nie:0)
        /// turns the default Nie into 0.
        /// </summary>
        [Theory]
        [InlineData("@PAR ?@N-10.2|KWOTA|Kwota:12.50@? PAR@", "KWOTA", DynamicParameterValueType.DecimalNumber, "12.50")]
        [InlineData("@PAR ?@D17|DATA|Data:{Date(2, 1, 2017)}@? PAR@", "DATA", DynamicParameterValueType.Date, "2017-02-01")]
        [InlineData("@PAR ?@D17|DATA|Data:{'2017-02-01'}@? PAR@", "DATA", DynamicParameterValueType.Date, "2017-02-01")]
        [InlineData("@PAR ?@X|Flaga|Flaga:1@? PAR@", "FLAGA", DynamicParameterValueType.Boolean, "Tak")]
        [InlineData("@PAR ?@O(Tak:1|Nie:0)|OPCJA|Opcja:Nie@? PAR@", "OPCJA", DynamicParameterValueType.IntegerNumber, "0")]
        [InlineData("@PAR ?@S20|Opis:'a|b'@? PAR@", "OPIS", DynamicParameterValueType.Text, "'a|b'")]
        public void CreateDynamicParameter_ParsesTheMacro(string source, string name, DynamicParameterValueType type, string value)
        {
            var parameter = factory.CreateDynamicParameter(source);

            Assert.Equal(name, parameter.Name);
            Assert.Equal(type, parameter.ValueType);
            Assert.Equal(value, type == DynamicParameterValueType.Date ? parameter.DateTimeValue.ToString("yyyy-MM-dd") : parameter.DisplayValue);
        }

        [Theory]
        [InlineData("3")]         // the id alone: the code is the item's text
        [InlineData("3|'PRZELEW'")] // the id, then the quoted code
        public void DropDownDefault_GivesTheItemsIdAndCode(string value)
        {
            handler.DropdownItems[1] = "GOTÓWKA";
            handler.DropdownItems[3] = "PRZELEW";

            var parameter = factory.CreateDynamicParameter("@PAR ?@R(SELECT FPl_FPlId, FPl_Nazwa FROM CDN.FormyPlatnosci)|FORMA|Forma:" + value + "@? PAR@");

            Assert.Equal((3, "PRZELEW"), (parameter.ComplexValueID, parameter.ComplexValueCode));
        }
    }
}
