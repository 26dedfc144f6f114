namespace Fk.InsertNexo.Deklaracje
{
    using Common.Enums;
    using Fk.InsertNexo.Dialogs;
    using Meltalix.Data.DeklItems;
    using Meltalix.Data.Interfaces;
    using Meltalix.Data.Items;
    using Meltalix.Logic.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Declarations of a client's nexo company for a month: after the company login, the
    /// declarations of the session whose period holds the month, as the classes of their kinds
    /// (named as "VAT-7", "VAT-9M", "CIT-8", "CIT-8B", "PIT-5"); others are left out.
    /// </summary>
    public class InsertNexoDeklLoader : DeklLoaderCore<InsertNexoClass>
    {
        public override List<Podatek> LoadPodatnikData(DaneDeklaracji daneDekl, DateTime okres)
        {
            var loginDialog = new LoginNexoDialogBase(this.Program) { Context = (Meltalix.Business.ContextApp)this.ContextApp };
            loginDialog.SetDefaultFirma(daneDekl.Firma.OptimaLogin);
            // Cancelling the login returns an empty list.
            if (loginDialog.ShowDialog() != DialogResult.OK)
                return new List<Podatek>();

            var poczatek = new DateTime(okres.Year, okres.Month, 1);
            var result = Program.Sfera.Deklaracje().Dane.Wszystkie(d => d.Okres.DataPoczatkowa <= poczatek && d.Okres.DataKoncowa >= poczatek)
                .Select(d => new Podatek { DaneDeklaracji = daneDekl, Deklaracja = Deklaracja(d.Nazwa) }).Where(p => p.Deklaracja != null).ToList();
            foreach (var r in result)
                GrafikInit(r, daneDekl.Firma, okres.ToString("yyyyMM"));
            return result;
        }

        private static IDeklaracjaItem Deklaracja(string nazwa)
        {
            if (!Enum.TryParse((nazwa ?? string.Empty).Replace("-", ""), out TypDeklaracji typ))
                return null;
            switch (typ)
            {
                case TypDeklaracji.VAT7: return new Vat7Deklaracja();
                case TypDeklaracji.VAT9M: return new Vat9MDeklaracja();
                case TypDeklaracji.PIT5: return new Pit5Deklaracja();
                default: return new CitDeklaracja { Typ = typ };
            }
        }
    }
}
