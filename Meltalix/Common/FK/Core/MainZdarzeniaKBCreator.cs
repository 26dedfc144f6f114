/*
 * Extension returning the ZdarzeniaKB creator, chosen by the global ContextApp.PROGRAM_TYP. Only
 * Optima has one, and every other type throws MainLang.program_unsupport_funct.
 */
using Common.Enums;
using Fk.Core.Interfaces;
using Fk.Optima.Creators;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Lang;
using System;

namespace Common.FK.Core;

public static class MainZdarzeniaKBCreator
{
    public static ICreatorItem GetZdarzeniaKBCreator(this IProgramFKClass program, IContextApp contextApp)
    {
        switch (ContextApp.PROGRAM_TYP)
        {
            case ProgramFKTyp.Optima:
                return new ZdarzenieKBOptimaCreator(program, contextApp);
            default:
                throw new Exception(MainLang.program_unsupport_funct);
        }
    }
}
