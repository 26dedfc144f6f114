using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Collections.Generic;

namespace Meltalix.Logic.Interfaces
{
    /// <summary>
    /// Reads a company's declarations (taxes to pay) from the accounting program.
    /// </summary>
    public interface IDeklLoader
    {
        void Init(IProgramFKClass program, IContextApp contextApp);
        List<Podatek> LoadPodatnikData(DaneDeklaracji daneDekl, DateTime okres);
    }
}
