/*
 * Serves as the shared base of the statistics managers: it holds the ContextApp whose DbSession
 * they query, so Init must run before any Execute.
 */
using Meltalix.Business;
using Common.Functions;
using Meltalix.DB.Extensions;
using Meltalix.DB.Model;
using Common.Functions.Extensions;
using Common.Stats.Items;
using Meltalix.DB;
using Meltalix.Data.Interfaces;
using Meltalix.Data.ProgramFkItems;
using Common.Enums;

namespace Common.Stats.Managers
{
    public class StatsManagerCore
    {
        public ContextApp context;

        public void Init(ContextApp context) => this.context = context;
    }
}
