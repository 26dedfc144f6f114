/*
 * Creates a contractor through the PodmiotCreate endpoint, taking either a ready
 * KontrahentInsertNexoItem or a KontrahentItem that is first converted with As. On success the
 * response object becomes ReturnObject and is added to the base list; on failure the exception is
 * logged and its message becomes Error.
 */
using Common.Enums;
using Common.Functions;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Fk.InsertNexo.ApiItems;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using RestSharp;
using System;

namespace Fk.InsertNexoV2.Creators
{
	public class PodmiotInsertNexoCreator : PodmiotFkCreatorCore<InsertNexoV2Class>, IPodmiotCreatorItem, ICreatorItem
	{
		public PodmiotInsertNexoCreator(IProgramFKClass program, IContextApp context) : base(program, context)
		{
		}

		public override bool Create(IAddedObject add_object)
		{
			KontrahentInsertNexoItem obj;
			// The check compares exact types, so a subclass of KontrahentInsertNexoItem takes the
			// conversion branch, which runs outside the try and throws to the caller if it fails.
			if (add_object.GetType() == typeof(KontrahentInsertNexoItem))
			{
				obj = (KontrahentInsertNexoItem)add_object;
			}
			else
			{
				obj = ((KontrahentItem)add_object).As<KontrahentInsertNexoItem>();
			}

			try
			{
				var res = RestExt.GetRestResponse<KontrahentInsertNexoItem>(ProgramFK, "PodmiotCreate", Method.Post, obj, 40000);
				base.ReturnObject = res;
				obj = res;
				base.AddToList(obj);
				return true;
			}
			catch (Exception ex)
			{
				context.AddLogEx("PodmiotInsertNexoCreator=>Create", ex);
				base.Error = ex.Message;
				return false;
			}
		}
		string ICreatorItem.Error { get { return base.Error; } }

		string ICreatorItem.ErrorSource => base.ErrorSource;

		object ICreatorItem.ReturnObject => base.ReturnObject;

		bool ICreatorItem.CreateAsync(IAddedObject add_object) => base.CreateAsync(add_object);

		IProgramFKClass ICreatorItem.Program => base.Program;
	}
}
