/*
 * Extension that returns the invoice creator for the program instance's own TypProgramu, built
 * with the program and context. Optima, Insert and both Nexo variants are mapped, while Enova,
 * MojeBiuro and any other type throw "Nieobsługiwany typ programu".
 */
using Common.Enums;
using Fk.Core.Interfaces;
using Fk.Insert.Creators;
using Fk.Optima.Creators;
using Meltalix.Data.Interfaces;
using System;
using Fk.InsertNexo.Creators;
using Fk.InsertNexoV2.Creators;
using Meltalix.Business;

namespace Common.FK.Core;

public static class MainFakturyCreator
{
    public static ICreatorItem InitFakturyCreator(this IProgramFKClass program, IContextApp context)
    {
        // The discard arm makes an unmapped type fail at once instead of yielding null.
        return program.TypProgramu switch
        {
            ProgramFKTyp.Optima => new FakturaFkCreator(program, context),
            ProgramFKTyp.InsertNexo => new Fk.InsertNexo.Creators.FakturaNexoCreator(program, context),
            ProgramFKTyp.InsertNexo2 => new Fk.InsertNexoV2.Creators.FakturaNexoCreator(program, context),
            ProgramFKTyp.Insert => new FakturaInsertGtCreator(program, context),
            _ => throw new Exception("Nieobsługiwany typ programu"),
        };
    }

}
