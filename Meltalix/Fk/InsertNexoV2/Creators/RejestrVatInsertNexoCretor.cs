/*
 * Posts a VAT register entry to the RejestrVatCreate endpoint and, on success, writes the returned
 * Id onto the same entry and returns it as ReturnObject; any exception, including a non-numeric
 * Id, gives Error and false.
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
	public class RejestrVatInsertNexoCretor : RejestrFkCretorCore<InsertNexoV2Class, RejestrVatInsertNexoApiItem>, ICreatorItem
	{
		public RejestrVatInsertNexoCretor(IProgramFKClass program, IContextApp context) : base(program, context)
		{
		}
		public override bool Create(IAddedObject add_object)
		{
			var obj = (RejestrVatInsertNexoItem)add_object;
			try
			{
				// Every position is set to Policz false on the input object before the request, so
				// the change stays even when the call fails.
				obj.Pozycje.ForEach(x => { x.Policz=false; });
				var res = RestExt.GetRestResponse<CreatorResult>(ProgramFK, "RejestrVatCreate", Method.Post, obj, 40000);
				obj.ID = Convert.ToInt32(res.Id);
				base.ReturnObject = obj;
				return true;
			}
			catch (Exception ex)
			{
				base.Error = ex.Message;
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
