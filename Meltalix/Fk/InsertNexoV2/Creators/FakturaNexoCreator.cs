/*
 * Sends an invoice register item as the body of a POST to the FakturaCreate endpoint of the
 * program's REST service. On success it writes the returned Id and invoice number back onto that
 * same item, marks it Dodano and exposes it as ReturnObject. Any exception from the call or the
 * conversion sets Error to the exception message and the status to BladDodania, and Create returns
 * false.
 */
using Common.Enums;
using Common.Functions;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.InsertNexo.ApiItems;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.ProgramFkItems;
using RestSharp;
using System;

namespace Fk.InsertNexoV2.Creators
{
	public class FakturaNexoCreator : FakturaFkCreatorCore<InsertNexoV2Class>, ICreatorItem
	{
		public FakturaNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
		{
		}
		public override bool Create(IAddedObject add_object)
		{
			var obj = (RejestrVatItem)add_object;
			try
			{
				var res = RestExt.GetRestResponse<FakturaCreateResponseItem>(ProgramFK, "FakturaCreate", Method.Post, obj, 40000);
				// An Id that does not convert to int is caught below and marks the invoice
				// BladDodania.
				obj.ID = Convert.ToInt32(res.Id);
				obj.NumerDokumentu = res.NumerFvat;
				obj.StatusDodania = StatusDodaniarejestruVAT.Dodano;

				base.ReturnObject = obj;
				return true;
			}
			catch (Exception ex)
			{
				base.Error = ex.Message;
				obj.StatusDodania = StatusDodaniarejestruVAT.BladDodania;
				return false;
			}
		}
		string ICreatorItem.Error => base.Error;

		string ICreatorItem.ErrorSource => base.ErrorSource;

		object ICreatorItem.ReturnObject => base.ReturnObject;

		bool ICreatorItem.CreateAsync(IAddedObject add_object) => base.CreateAsync(add_object);
		IProgramFKClass ICreatorItem.Program => base.Program;
	}
}
