using Optima.Base.Abstractions.ListDefinitions;

namespace Optima.Base.ListDefinitions
{
	/// <summary>
	/// Base of the list definitions: each names its procedure, which also identifies its list.
	/// </summary>
	public abstract class ListDefinitionBase : IListDefinition
	{
		public abstract string GetKeyField();

		public abstract string GetFrom();

		public abstract string GetMandatoryFilter();

		public int GetProcedureId()
		{
			return (int)GetProcedureIdCore();
		}

		public int GetListId()
		{
			return GetProcedureId();
		}

		protected abstract ProcedureId GetProcedureIdCore();
	}
}
