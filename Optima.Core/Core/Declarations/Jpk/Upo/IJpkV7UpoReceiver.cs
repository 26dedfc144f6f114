/*
 * Declares asynchronous UPO retrieval for the JPK V7 of a given year and month.
 */
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Jpk.Upo
{
    public interface IJpkV7UpoReceiver
    {
        Task<OptimaResult> ReceiveUpo(int year, int month);
    }
}
