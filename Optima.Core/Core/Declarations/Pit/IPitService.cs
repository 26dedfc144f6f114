/*
 * Declares PIT calculation over an array of owners. It is generic over a tool type that supplies
 * PIT types, permission ids and warnings, and exposes that tool as PitTool.
 */
using Optima.Core.Declarations.Pit.Dto;
using Optima.Core.Declarations.Pit.PitTools;
using Optima.Results;
using System;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Pit
{
    public interface IPitService<TPit36Tool> where TPit36Tool : IPit36Tool
    {
        TPit36Tool PitTool { get; }
        /// <summary>
        /// Receives the per-owner calculation as a delegate that returns a task of OptimaResult, so
        /// the caller decides what calculating one owner means.
        /// </summary>
        Task<OptimaResult> CalculatePit(
           OwnerForPit36[] owners,
           PitPermissionsDto pitPermissionsDto,
           Func<OwnerForPit36, Task<OptimaResult>> calculationFunc);

        OptimaResult CheckIsPitCalculationPermitted(OwnerForPit36[] owners);
        Task<OptimaResult> OperatorHasPermissions();
    }
}
