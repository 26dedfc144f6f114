/*
 * Posts an OBD item to the OBDCreate endpoint and stores the deserialized response, not the input
 * object, as ReturnObject; the input is left unchanged.
 */
using Common.Enums;
using Common.Functions;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using RestSharp;
using System;

namespace Fk.InsertNexoV2.Creators
{
	public class OBDNexoCreator : OBDFkCreatorCore<InsertNexoV2Class>, ICreatorItem
	{
		public OBDNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
		{
		}
		public override bool Create(IAddedObject add_object)
		{
			var obj = (Meltalix.Data.Items.OBDItem)add_object;
			try
			{
				var res = RestExt.GetRestResponse<Meltalix.Data.Items.OBDItem>(ProgramFK, "OBDCreate", Method.Post, obj, 40000);

				base.ReturnObject = res;
				return true;
			}
			catch (Exception ex)
			{
				// The full exception goes to the context log while Error gets only the text from
				// ErrorText; no status is set on the item.
				context.AddLogEx("OBDNexoCreator=>Create", ex);
				base.Error = ErrorText(ex);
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
