/*
 * Loads tax declarations for one period. The user first logs in through a dialog preset to the
 * company's login. The declarations are then fetched with a GET to LoadDeklaracje for the period
 * and deserialized with DeklaracjaItemConverter. Each one is linked to the declaration data and
 * initialised with the period as yyyyMM. Cancelling the login returns an empty list.
 */
namespace Fk.InsertNexoV2.Deklaracje
{
	using Common.Functions;
	using Fk.InsertNexoV2.Dialogs;
	using Meltalix.Data.Interfaces;
	using Meltalix.Logic.Core;
	using Newtonsoft.Json;
	using RestSharp;
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public class InsertNexoDeklLoader : DeklLoaderCore<InsertNexoV2Class>
	{

		public override List<Meltalix.Data.Items.Podatek> LoadPodatnikData(Meltalix.Data.Items.DaneDeklaracji daneDekl, DateTime okres)
		{
			var loginDialog = new LoginNexoDialogBase(this.Program) { Context = (Meltalix.Business.ContextApp)this.ContextApp };
			loginDialog.SetDefaultFirma(daneDekl.Firma.OptimaLogin);
			var res = loginDialog.ShowDialog();
			if (res != System.Windows.Forms.DialogResult.OK)
				return new List<Meltalix.Data.Items.Podatek>();

			var opt = new Newtonsoft.Json.JsonSerializerSettings
			{
				Converters = { new DeklaracjaItemConverter() }
			};
			var okresStr = okres.ToString("yyyyMM");
			var result = RestExt.GetRestResponse<List<Meltalix.Data.Items.Podatek>>(this.Program, "LoadDeklaracje/" + Converters.DateToString(okres), Method.Get, null, 40000, opt);
			foreach (var r in result)
			{
				r.DaneDeklaracji = daneDekl;
				GrafikInit(r, daneDekl.Firma, okresStr);
			}
			return result;


		}
	}
}
