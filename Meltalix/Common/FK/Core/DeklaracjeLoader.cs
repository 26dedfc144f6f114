/*
 * Extension that picks the declaration loader from the program instance's own TypProgramu, not
 * from the global ContextApp.PROGRAM_TYP. The loader is initialised with the program and context
 * before it is returned. Any type outside the five cases returns null without calling Init, so
 * callers must check for null.
 */
using Common.Enums;
using Fk.Enova;
using Fk.Insert.Deklaracje;
using Fk.InsertNexo.Deklaracje;
using Fk.InsertNexoV2.Deklaracje;
using Fk.Optima.Deklaracje;
using Meltalix.Data.Interfaces;
using Meltalix.Logic.Interfaces;

namespace Common.FK.Core;

public static class DeklaracjeLoader
{
    public static IDeklLoader GetDeklaracjeLoader(this IProgramFKClass program, IContextApp contextApp)
    {
        IDeklLoader deklLoader;
        switch (program.TypProgramu)
        {
            case ProgramFKTyp.Optima:
                deklLoader = new OptimaDeklLoader();
                break;
            case ProgramFKTyp.Insert:
                deklLoader = new InsertDeklLoader();
                break;
            case ProgramFKTyp.Enova:
                deklLoader = new EnovaDeklLoader();
                break;
            case ProgramFKTyp.InsertNexo2:
                // Both Nexo namespaces declare an InsertNexoDeklLoader, so the fully qualified
                // name decides which class is built here and below.
                deklLoader = new Fk.InsertNexoV2.Deklaracje.InsertNexoDeklLoader();
                break;
            case ProgramFKTyp.InsertNexo:
                deklLoader = new Fk.InsertNexo.Deklaracje.InsertNexoDeklLoader();
                break;
            default:
                return null;
        }

        if (deklLoader != null)
            deklLoader.Init(program, contextApp);

        return deklLoader;
    }
}
