/*
 * Extension returning an IZdarzeniaBnkManager only for Optima program instances, with
 * Init(program) already called. Every other TypProgramu gets null, so callers must check for null.
 */
using Fk.Optima.Managers;
using Meltalix.Data.Interfaces;

namespace Common.FK.Core;

public static class ZdarzeniaBnkManagerInitializer
{
    public static IZdarzeniaBnkManager GetZdarzeniaBnkManager(this IProgramFKClass program)
    {
        IZdarzeniaBnkManager zdarzeniaBnkManager = null;

        if (program.TypProgramu == Enums.ProgramFKTyp.Optima)
        {
            zdarzeniaBnkManager = new OptimaZdarzeniaBnkManager();
        }

        if (zdarzeniaBnkManager != null)
            zdarzeniaBnkManager.Init(program);

        return zdarzeniaBnkManager;
    }
}
