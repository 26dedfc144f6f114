/*
 * Exposes a list's key field, from value, mandatory filter, procedure id and list id.
 */
namespace Optima.Base.Abstractions.ListDefinitions
{
    public interface IListDefinition
    {
        string GetKeyField();
        string GetFrom();
        string GetMandatoryFilter();
        int GetProcedureId();
        int GetListId();
    }
}
