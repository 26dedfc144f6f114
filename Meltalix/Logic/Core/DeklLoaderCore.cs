using Common.Enums;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB.Model;
using Meltalix.Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Meltalix.Logic.Core
{
    /// <summary>
    /// Base of the declaration loaders: the program (typed as T) and context, and the payment
    /// schedule of a loaded tax.
    /// </summary>
    public abstract class DeklLoaderCore<T> : IDeklLoader where T : class, IProgramFKClass
    {
        public T Program { get; private set; }
        public IContextApp ContextApp { get; private set; }

        public void Init(IProgramFKClass program, IContextApp contextApp)
        {
            this.Program = (T)program;
            this.ContextApp = contextApp;
        }

        public abstract List<Podatek> LoadPodatnikData(DaneDeklaracji daneDekl, DateTime okres);

        /// <summary>
        /// Sets the tax's period (yyyyMM) and due day: the 25th of the next month for VAT, the
        /// 20th for income tax. For example VAT-7 of 202403 is due on 2024-04-25.
        /// </summary>
        protected void GrafikInit(Podatek podatek, Kontrahenci firma, string okres)
        {
            podatek.Okres = okres;
            var poczatek = DateTime.ParseExact(okres, "yyyyMM", CultureInfo.InvariantCulture);
            var typ = podatek.Deklaracja?.Typ;
            int dzien = typ == TypDeklaracji.VAT7 || typ == TypDeklaracji.VAT9M ? 25 : 20;
            podatek.Termin = poczatek.AddMonths(1).AddDays(dzien - 1);
        }
    }
}
