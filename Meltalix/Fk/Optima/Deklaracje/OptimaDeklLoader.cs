using CDNDeklaracje;
using Meltalix.Data.DeklItems;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Logic.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fk.Optima.Deklaracje
{
    /// <summary>
    /// Reads the taxes a client company declared for a month from its declarations in the host.
    /// </summary>
    public class OptimaDeklLoader : DeklLoaderCore<OptimaClass>
    {
        /// <summary>
        /// One tax a declaration of the month (JPK_V7, VAT-9M, CIT-8, PIT-5 advance) of the company
        /// the client is kept under in the host (its OptimaLogin), with the tax's period and due day.
        /// </summary>
        public override List<Podatek> LoadPodatnikData(DaneDeklaracji daneDekl, DateTime okres)
        {
            var okresStr = okres.ToString("yyyyMM");
            var podatki = new List<Podatek>();
            foreach (var d in Program.Obiekty<Deklaracja2>("CDNDeklaracje.Deklaracje", Program.ZalogujFirme(daneDekl.Firma.OptimaLogin)))
            {
                var deklaracja = d.Rok == okres.Year && d.Miesiac == okres.Month ? Deklaracja(d.TypDeklar) : null;
                if (deklaracja == null)
                    continue;
                var podatek = new Podatek { DaneDeklaracji = daneDekl, Deklaracja = deklaracja };
                GrafikInit(podatek, daneDekl.Firma, okresStr);
                podatki.Add(podatek);
            }
            return podatki;
        }

        private static IDeklaracjaItem Deklaracja(TypDeklarEnum typ)
        {
            switch (typ)
            {
                case TypDeklarEnum.TypDeklar_JPKV7: return new Vat7Deklaracja();
                case TypDeklarEnum.TypDeklar_VAT9M: return new Vat9MDeklaracja();
                case TypDeklarEnum.TypDeklar_CIT8: return new CitDeklaracja();
                case TypDeklarEnum.TypDeklar_ZaliczkaPIT36: return new Pit5Deklaracja();
                default: return null;
            }
        }
    }
}
