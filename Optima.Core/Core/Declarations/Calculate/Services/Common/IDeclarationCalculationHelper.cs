/*
 * Declares calculation entry points for declarations. Company advance payments and tax returns can
 * be calculated by year, month, type and version, or through a caller-supplied Action that fills
 * in an IDeklaracja2 under a given name. Owners get their own tax return and income statement
 * calculation. Company methods are synchronous, owner methods return tasks, and
 * lockAfterCalculation is passed through on most of them.
 */
using CDNDeklaracje;
using Optima.Core.Declarations.Pit.Dto;
using Optima.Results;
using System;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    public interface IDeclarationCalculationHelper
    {
        OptimaResult CalculateAdvancePaymentForCompany(int year, int month, TypDeklarEnum type, int version, bool lockAfterCalculation);
        OptimaResult CalculateTaxReturnForCompany(int year, int month, TypDeklarEnum type, int version, bool lockAfterCalculation);
        OptimaResult CalculateAdvancePaymentWithCustomPreparationForCompany(Action<IDeklaracja2> prepareDeclaration, string declarationName, bool lockAfterCalculation);
        OptimaResult CalculateTaxReturnWithCustomPreparationForCompany(Action<IDeklaracja2> prepareDeclaration, string declarationName, bool lockAfterCalculation);
        /// <summary>
        /// version is optional and defaults to null, so callers may omit it.
        /// </summary>
        Task<OptimaResult> CalculateTaxReturnForOwner(IOwner owner, int year, int month, bool lockAfterCalculation, int? version = null);
        Task<OptimaResult> CalculateIncomeStatementForOwner(IOwner owner, int year, int month, TypDeklarEnum type);
    }
}
