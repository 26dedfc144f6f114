/*
 * Extension returning the IPodmiotCreatorItem for the program instance's own TypProgramu, each
 * creator built with the program and context. It covers all six types that FkInit can construct,
 * MojeBiuro included, so the default branch throws its "Brak kreatora podmiotu" message only for a
 * value outside them.
 */
using Common.Enums;
using Common.MojeBiuro.Creators;
using Fk.Core.Interfaces;
using Fk.Enova.Creators;
using Fk.Insert.Creators;
using Fk.InsertNexo.Creators;
using Fk.InsertNexoV2.Creators;
using Fk.Optima.Creators;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using System;

namespace Common.FK.Core;

public static class MainPodmiotCreator
{
    public static IPodmiotCreatorItem GetPodmiotCreator(this IProgramFKClass program, IContextApp context)
    {
        switch (program.TypProgramu)
        {
            case ProgramFKTyp.Optima:
                return new PodmiotOptimaCreator(program, context);
            case ProgramFKTyp.Insert:
                return new PodmiotInsertCreator(program, context);
            case ProgramFKTyp.Enova:
                return new PodmiotEnovaCreator(program, context);
            case ProgramFKTyp.MojeBiuro:
                return new PodmiotMojeBiuroCreator(program, context);
            case ProgramFKTyp.InsertNexo:
                // Both imported Nexo namespaces declare PodmiotInsertNexoCreator, so the fully
                // qualified name decides which class is built.
                return new Fk.InsertNexo.Creators.PodmiotInsertNexoCreator(program, context);
            case ProgramFKTyp.InsertNexo2:
                return new Fk.InsertNexoV2.Creators.PodmiotInsertNexoCreator(program, context);
            default:
                throw new Exception($"Brak kreatora podmiotu dla {ContextApp.PROGRAM_TYP}");
        }
    }

}
