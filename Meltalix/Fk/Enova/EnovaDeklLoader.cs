using Common.Enums;
using Meltalix.Data.DeklItems;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Logic.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fk.Enova
{
    /// <summary>
    /// Reads a company's declarations of a month from its enova database, signed in to with the
    /// program's operator when it is not the one signed in.
    /// </summary>
    public class EnovaDeklLoader : DeklLoaderCore<EnovaClass>
    {
        /// <summary>
        /// One tax for each VAT-7, VAT-9M, CIT-8, CIT-8B and PIT-5 of the month, with its period
        /// and due date; other forms are left out. A failed sign-in throws with its message.
        /// </summary>
        public override List<Podatek> LoadPodatnikData(DaneDeklaracji daneDekl, DateTime okres)
        {
            var firma = daneDekl.Firma.OptimaLogin;
            if (Program.LOGIN_FIRM != firma && !Program.Zaloguj(string.Empty, firma, Program.USER, Program.PASS, false, null, out string err))
                throw new Exception(err);

            var okresStr = okres.ToString("yyyyMM");
            var result = new List<Podatek>();
            foreach (var d in Program.Baza.Deklaracje.Where(a => a.Okres.ToString("yyyyMM") == okresStr))
            {
                IDeklaracjaItem deklaracja;
                switch (d.Symbol)
                {
                    case "VAT-7": deklaracja = new Vat7Deklaracja(); break;
                    case "VAT-9M": deklaracja = new Vat9MDeklaracja(); break;
                    case "CIT-8": deklaracja = new CitDeklaracja(); break;
                    case "CIT-8B": deklaracja = new CitDeklaracja { Typ = TypDeklaracji.CIT8B }; break;
                    case "PIT-5": deklaracja = new Pit5Deklaracja(); break;
                    default: continue;
                }
                var podatek = new Podatek { DaneDeklaracji = daneDekl, Deklaracja = deklaracja };
                GrafikInit(podatek, daneDekl.Firma, okresStr);
                result.Add(podatek);
            }
            return result;
        }
    }
}
