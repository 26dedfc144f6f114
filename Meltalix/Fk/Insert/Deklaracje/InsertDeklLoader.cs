using InsertGT;
using Meltalix.Data.DeklItems;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Logic.Core;
using System;
using System.Collections.Generic;

namespace Fk.Insert.Deklaracje
{
    /// <summary>
    /// Reads the declarations of a client's company in InsERT GT for a month, with the signed-in
    /// operator, as taxes with their due dates.
    /// </summary>
    public class InsertDeklLoader : DeklLoaderCore<InsertClass>
    {
        /// <summary>
        /// Declarations other than VAT-7, VAT-9M, PIT-5 and CIT-8 are left out.
        /// </summary>
        public override List<Podatek> LoadPodatnikData(DaneDeklaracji daneDekl, DateTime okres)
        {
            var okresStr = okres.ToString("yyyyMM");
            var result = new List<Podatek>();
            foreach (var d in GtSerwer.Zaloguj(daneDekl.Firma.OptimaLogin, Program.USER, Program.PASS).Deklaracje)
            {
                IDeklaracjaItem dekl = d.Symbol switch
                {
                    "VAT-7" => new Vat7Deklaracja(),
                    "VAT-9M" => new Vat9MDeklaracja(),
                    "PIT-5" => new Pit5Deklaracja(),
                    "CIT-8" => new CitDeklaracja(),
                    _ => null
                };
                if (dekl == null || d.Okres.ToString("yyyyMM") != okresStr)
                    continue;
                var podatek = new Podatek { DaneDeklaracji = daneDekl, Deklaracja = dekl };
                GrafikInit(podatek, daneDekl.Firma, okresStr);
                result.Add(podatek);
            }
            return result;
        }
    }
}
