/*
 * Checks the result types by round-tripping them through System.Text.Json and by running step
 * pipelines and merges, then checks that ComProgress turns a host's nested action calls into flat
 * information, warning and error lists. The OptimaResult tests check success state, value and
 * ordered messages together, including whether concrete message types survive serialization. The
 * two ComProgress tests build a service provider with a scoped IOptimaLogsService and hand
 * ComProgress only the scope factory.
 */
using System.Linq;
using CDNLib;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Common;
using Optima.Core.Common.Progress;
using Optima.Results.Abstraction;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Threading.Tasks;
using Optima.Results;
using Optima.Results.Messages;
using Xunit;

namespace Program.Tests.Library
{
    public class ResultsTests
    {
        /// <summary>
        /// The camel-case policy has to match the property names written in the InlineData JSON
        /// below ("isSuccess", "value", "messages"), or those cases would fail for the wrong
        /// reason.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        [Fact]
        public void OptimaResults_WithMessages_AreSerializedAndReadBack()
        {
            var ok = OptimaResult<int>.Ok(42, new InformationDto("computed"), new WarningDto("rounded"));
            var failed = OptimaResult<int>.Fail(new ErrorDto("no data"));

            // Serialize then deserialize with the same options, so the asserts test what survives
            // JSON and not the objects built above.
            var okBack = JsonSerializer.Deserialize<OptimaResult<int>>(JsonSerializer.Serialize(ok, Options), Options);
            var failedBack = JsonSerializer.Deserialize<OptimaResult<int>>(JsonSerializer.Serialize(failed, Options), Options);

            Assert.True(okBack.IsSuccess);
            Assert.Equal(42, okBack.Value);
            Assert.Equal(new[] { "computed", "rounded" }, okBack.Messages.Select(m => m.Message));
            // The second message must come back as WarningDto, not a base type, so the concrete
            // message kind has to be kept through JSON.
            Assert.IsType<WarningDto>(okBack.Messages[1]);
            Assert.True(failedBack.IsFail);
            Assert.Equal("no data", Assert.IsType<ErrorDto>(Assert.Single(failedBack.Messages)).Message);
        }

        [Fact]
        public void Result_IsSuccessfulOnlyWithoutErrors_AndKeepsItsErrorsThroughJson()
        {
            var failed = Result.Fail<string>("declaration not found");
            var back = JsonSerializer.Deserialize<Result<string>>(JsonSerializer.Serialize(failed, Options), Options);

            Assert.True(back.IsFail);
            Assert.Equal("declaration not found", Assert.Single(back.Errors).Message);
            Assert.Equal("x", JsonSerializer.Deserialize<Result<string>>(JsonSerializer.Serialize(Result.Ok("x"), Options), Options).Value);
            // ToConcrete is called on the original rather than the deserialized result, so the
            // failure is also checked without JSON.
            Assert.True(failed.ToConcrete().IsFail);
        }

        [Theory]
        [InlineData("{\"isSuccess\":false,\"value\":1,\"messages\":[]}")]
        [InlineData("{\"isSuccess\":true,\"messages\":[]}")]
        [InlineData("{\"value\":1,\"messages\":[]}")]
        public void OptimaResultJson_ThatContradictsItself_IsRejected(string json)
        {
            // The target is OptimaResult<string>, so the numeric value is turned into a string
            // first; each case then fails only because it contradicts itself: a failure carrying a
            // value, a success with no value, or a value with no success flag.
            Assert.Throws<SerializationException>(() => JsonSerializer.Deserialize<OptimaResult<string>>(json.Replace("\"value\":1", "\"value\":\"1\""), Options));
        }

        [Fact]
        public void RunUntilFail_StopsAtTheFirstFailure_WithTheMessagesSoFar()
        {
            var ran = 0;
            var result = OptimaResult<int>.RunUntilFail(1,
                v => { ran++; return OptimaResult<int>.Ok(v + 1, new InformationDto("step 1")); },
                v => { ran++; return OptimaResult<int>.Fail(new ErrorDto("step 2")); },
                v => { ran++; return OptimaResult<int>.Ok(v + 1); });

            Assert.True(result.IsFail);
            // Two runs means the third step was never called after the second failed.
            Assert.Equal(2, ran);
            // Messages from the successful first step are kept ahead of the failure's own message.
            Assert.Equal(new[] { "step 1", "step 2" }, result.Messages.Select(m => m.Message));
        }

        [Fact]
        public async Task RunAll_GoesOnPastAFailedStep_WithTheLastValue()
        {
            var result = OptimaResult<int>.RunAll(1,
                v => OptimaResult<int>.Fail(new ErrorDto("step 1")),
                v => OptimaResult<int>.Ok(v + 1));
            // The same pipeline with Task-returning steps, checked against the synchronous
            // overload.
            var awaited = await OptimaResult<int>.RunAll(1,
                v => Task.FromResult(OptimaResult<int>.Fail(new ErrorDto("step 1"))),
                v => Task.FromResult(OptimaResult<int>.Ok(v + 1)));

            // The failed step gives no new value, so the second step receives the starting 1 and
            // returns 2, while the only message is the first step's error.
            Assert.Equal((2, "step 1"), (result.Value, result.Messages.Single().Message));
            Assert.Equal((2, "step 1"), (awaited.Value, awaited.Messages.Single().Message));
        }

        [Fact]
        public void Merge_AllOkNeedsEverySuccess_AnyOkNeedsOne()
        {
            var results = new[] { OptimaResult.Ok(new InformationDto("a")), OptimaResult.Fail(new ErrorDto("b")) };

            // One failure among the inputs is enough to make MergeAllOk fail.
            Assert.True(results.MergeAllOk().IsFail);
            Assert.True(results.MergeAnyOk().IsSuccess);
            // MergeAnyOk keeps the messages of every input, the failing one included: one
            // information plus one error makes 2.
            Assert.Equal(2, results.MergeAnyOk().Messages.Count);
        }

        [Fact]
        public void ComProgress_FlattensTheHostsActionTreeIntoLogs()
        {
            var services = new ServiceCollection().AddScoped<IOptimaLogsService, OptimaLogsService>().BuildServiceProvider();
            var progress = new ComProgress(services.GetRequiredService<IServiceScopeFactory>());

            progress.WillAction("Naliczanie listy płac");
            progress.SendMessage(ProgressMessageFlagsEnum.Warning, "Brak umowy");
            progress.WillAction("Pracownik 1");
            progress.ActionFailed("Brak stawki");
            progress.ActionCompleted("Naliczanie listy płac");

            var logs = progress.FlattenIntoOptimaLogs();

            // Only the top-level action name reaches Information; the nested "Pracownik 1" does
            // not appear there, and its ActionFailed text goes to Errors.
            Assert.Equal(new[] { "Naliczanie listy płac" }, logs.Information.Select(m => m.Message));
            Assert.Equal(new[] { "Brak umowy" }, logs.Warnings.Select(m => m.Message));
            Assert.Equal(new[] { "Brak stawki" }, logs.Errors.Select(m => m.Message));
        }

        [Fact]
        public void ComProgress_KeepsTheMessagesOfALaterTopLevelAction()
        {
            var services = new ServiceCollection().AddScoped<IOptimaLogsService, OptimaLogsService>().BuildServiceProvider();
            var progress = new ComProgress(services.GetRequiredService<IServiceScopeFactory>());

            progress.WillAction("Naliczanie listy płac");
            progress.ActionCompleted("Naliczanie listy płac");
            progress.WillAction("Księgowanie");
            progress.SendMessage(ProgressMessageFlagsEnum.Error, "Brak konta");
            progress.ActionCompleted("Księgowanie");

            var logs = progress.FlattenIntoOptimaLogs();

            // A second top-level action started after the first one completed is still recorded,
            // in call order, and its error is kept.
            Assert.Equal(new[] { "Naliczanie listy płac", "Księgowanie" }, logs.Information.Select(m => m.Message));
            Assert.Equal(new[] { "Brak konta" }, logs.Errors.Select(m => m.Message));
        }
    }
}
