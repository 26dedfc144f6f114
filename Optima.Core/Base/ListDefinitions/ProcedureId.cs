namespace Optima.Base.ListDefinitions
{
	/// <summary>
	/// Procedures whose lists have a definition.
	/// </summary>
	public enum ProcedureId
	{
		RWSLista,
		TFLista,
		WKALista,
		ZasLista,
		ZDLista
	}
}
