/*
 * Declares XML generation for a JPK V7 tax return, addressed either by declaration id or by year
 * and month.
 */
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Jpk.Generate
{
    public interface IJpkV7TaxReturnXmlGenerator
    {
        Task<OptimaResult> GenerateXml(int declarationId);
        Task<OptimaResult> GenerateXml(int year, int month);
    }
}
