/*
 * Maps a ProgramFKTyp to its program class. InitInstanceFkClass only constructs the instance,
 * while InitFk also runs Init(context) on it, and neither performs a login. A type outside the six
 * listed cases throws with the MainLang.ProgramUnsupport message instead of returning null.
 */
using System;
using Common.Enums;
using Meltalix.App;
using Meltalix.Business;
using Fk.Core;
using Meltalix.Data.Interfaces;
using Fk.Optima;
using Fk.Insert;
using Fk.InsertNexo;
using Fk.InsertNexoV2;
using Fk.MojeBiuro;
using Fk.Enova;
using Meltalix.Lang;

namespace Common.FK.Core
{
    public static class FkInit
    {
        /// <summary>
        /// Inicjalizuj program FK i uruchom go w kontekście działania. UWAGA : Nie zaloguje do programu!
        /// </summary>
        /// <param name="program_typ">Typ programu do inicjalizacji</param>
        /// <param name="context">Kontekst programu</param>
        /// <returns></returns>
        public static IProgramFKClass InitFk(ProgramFKTyp program_typ, ContextApp context)
        {
            // Construction comes first and Init second. An unsupported type has already thrown
            // inside InitInstanceFkClass before Init could run.
            var program = InitInstanceFkClass(program_typ);
            program?.Init(context);

            return program;
        }
        public static IProgramFKClass InitInstanceFkClass(ProgramFKTyp program_typ)
        {
            switch (program_typ)
            {
                case ProgramFKTyp.Optima:
                    return new OptimaClass();
                case ProgramFKTyp.Insert:
                    return new InsertClass();
                case ProgramFKTyp.Enova:
                    return new EnovaClass();
                case ProgramFKTyp.MojeBiuro:
                    return new MojeBiuroClass();
                case ProgramFKTyp.InsertNexo:
                    return new InsertNexoClass();
                case ProgramFKTyp.InsertNexo2:
                    return new InsertNexoV2Class();
                default:
                    throw new Exception(MainLang.ProgramUnsupport);
            }
        }
    }
}
