/*
 * Extension returning the RejestrVat creator, chosen by the global ContextApp.PROGRAM_TYP rather
 * than by the program it extends; the program and context are passed to the creator. Optima,
 * Insert, Enova and both Nexo variants are covered. Any other type, MojeBiuro included, throws
 * MainLang.program_unsupport_funct.
 */
using Common.Enova.Dialogs;
using Common.Enums;
using Common.Functions;
using Common.Optima.Dialogs.UI;
using Common.UI.Dialogs;
using Fk.Core;
using Fk.Core.Interfaces;
using Fk.Enova.Creators;
using Fk.Insert.Creators;
using Fk.InsertNexo.Creators;
using Fk.InsertNexoV2.Creators;
using Fk.Optima;
using Fk.Optima.Creators;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Lang;
using System;

namespace Common.FK.Core;

public static class MainRejestrVatCreator
{
    public static ICreatorItem GetRvatCreator(this IProgramFKClass program, IContextApp contextApp)
    {
        // If program.TypProgramu differs from the global type, the creator still follows the
        // global one.
        switch (ContextApp.PROGRAM_TYP)
        {
            case ProgramFKTyp.Optima:
                return new RejestrVatCretor(program, contextApp);
            case ProgramFKTyp.Insert:
                return new RejestrVatInsertCretor(program, contextApp);
            case ProgramFKTyp.Enova:
                return new RejestrVatEnovaCretor(program, contextApp);
            case ProgramFKTyp.InsertNexo:
                return new Fk.InsertNexo.Creators.RejestrVatInsertNexoCretor(program, contextApp);
            case ProgramFKTyp.InsertNexo2:
                return new Fk.InsertNexoV2.Creators.RejestrVatInsertNexoCretor(program, contextApp);
            default:
                throw new Exception(MainLang.program_unsupport_funct);
        }
    }

}
