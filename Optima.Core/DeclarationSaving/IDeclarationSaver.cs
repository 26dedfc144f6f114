/*
 * Contract for asynchronously saving a declaration adapter for one taxpayer and year.
 */
using System.Threading.Tasks;
using DeclarationDetailsModels;

namespace DeclarationSaving
{
    internal interface IDeclarationSaver
    {
        Task SaveDeclarationAsync(DeclarationDetailsAdapter declaration, int taxpayerId, int year);
    }
}
