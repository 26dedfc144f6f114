/*
 * Declares asynchronous generation of depreciation documents for a year and month.
 */
namespace Optima.Core.FixedAssets
{
    using System.Threading.Tasks;

    public interface IFixedAssetsInAccountingOfficeService
    {
        Task GenerateDepreciationDocuments(int year, int month);
    }
}
