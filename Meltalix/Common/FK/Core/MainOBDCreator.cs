/*
 * Extension returning the OBD creator for the program instance's own TypProgramu, built with the
 * program and application context. Only Optima and the two Nexo variants have one. Every other
 * type, Insert and Enova included, throws with a "Brak kreatora OBD" message.
 */
using Common.Enums;
using Fk.Core.Interfaces;
using Fk.InsertNexo.Creators;
using Fk.InsertNexoV2.Creators;
using Fk.Optima.Creators;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using System;

namespace Common.FK.Core;

public static class MainOBDCreator
{
    public static ICreatorItem GetOBDCreator(this IProgramFKClass program, IContextApp contextApp)
    {
        switch (program.TypProgramu)
        {
            case ProgramFKTyp.Optima:
                return new OBDOptimaCreator(program, contextApp);
            case ProgramFKTyp.InsertNexo:
                return new Fk.InsertNexo.Creators.OBDNexoCreator(program, contextApp);
            case ProgramFKTyp.InsertNexo2:
                return new Fk.InsertNexoV2.Creators.OBDNexoCreator(program, contextApp);
            default:
                throw new Exception($"Brak kreatora OBD dla {ContextApp.PROGRAM_TYP}");
        }
    }

}
