/*
 * Posts a DaneIdKodClass to the OpisKsiegowyCreate endpoint and keeps the deserialized response as
 * ReturnObject, reporting any failure through Error and a false result.
 */
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using RestSharp;
using System;

namespace Fk.InsertNexoV2.Creators
{
	public class OpisKsiegowyNexoCreator : FkCreatorCore<InsertNexoV2Class, DaneIdKodClass>, ICreatorItem
	{
		public OpisKsiegowyNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
		{
		}
		public override bool Create(IAddedObject add_object)
		{
			try
			{
				// The cast sits inside the try, so another object type ends in a caught exception
				// and a false result rather than a throw.
				var data = (DaneIdKodClass)add_object;
				var res = RestExt.GetRestResponse<DaneIdKodClass>(ProgramFK, "OpisKsiegowyCreate", Method.Post, data, 40000);
				ReturnObject = res;
				return true;
			}
			catch (Exception ex)
			{
				Error = ex.Message;
				return false;
			}
		}


		string ICreatorItem.Error => Error;

		string ICreatorItem.ErrorSource => ErrorSource;

		object ICreatorItem.ReturnObject => ReturnObject;

		bool ICreatorItem.CreateAsync(IAddedObject add_object) => CreateAsync(add_object);
		IProgramFKClass ICreatorItem.Program => Program;

		/// <summary>
		/// Subscriptions made through the interface are forwarded to the base event, so those
		/// handlers receive events raised by the base class.
		/// </summary>
		event CreatorEventHandler ICreatorItem.CreatorEvent {
			add { base.CreatorEvent += value; }
			remove { base.CreatorEvent -= value; } }
	}
}
