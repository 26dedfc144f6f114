using System;
using Common.Enums;
using Common.FK.Core;
using Meltalix.Business;
using Meltalix.Lang;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The FK core's factories for what the chosen program does not offer.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class FkCoreTests
    {
        [Fact]
        public void Factories_RefuseOrGiveNothing_ForWhatTheProgramDoesNotOffer()
        {
            // The login calls below take only a context, so the program type comes from this
            // static field and must be set before them.
            ContextApp.PROGRAM_TYP = ProgramFKTyp.MojeBiuro;
            var program = FkInit.InitInstanceFkClass(ProgramFKTyp.MojeBiuro);

            Assert.Equal(MainLang.ProgramUnsupport, Assert.Throws<Exception>(() => LoginFkCore.LoginFkWithModules(new LoginParams(new ContextApp(), false))).Message);
            Assert.Equal(MainLang.ProgramUnsupport, Assert.Throws<Exception>(() => LoginFkCore.LoginUserPass("u", "p", new ContextApp())).Message);
            // 99 is outside the defined ProgramFKTyp values and stands for any type the factory
            // does not know.
            Assert.Equal(MainLang.ProgramUnsupport, Assert.Throws<Exception>(() => FkInit.InitInstanceFkClass((ProgramFKTyp)99)).Message);
            // Creators for a missing function carry a different message from an unsupported
            // program. The two creators after it are checked only for throwing.
            Assert.Equal(MainLang.program_unsupport_funct, Assert.Throws<Exception>(() => program.GetRvatCreator(null)).Message);
            Assert.Throws<Exception>(() => program.InitFakturyCreator(null));
            Assert.Throws<Exception>(() => WydrukInit.InitWydruk(program));
            Assert.Null(StatsMain.InitStats(program));
            Assert.Null(program.GetDeklaracjeLoader(null));
            Assert.Null(program.GetZdarzeniaBnkManager());
            Assert.Null(KadryInitializer.Init(program));
        }
    }
}
