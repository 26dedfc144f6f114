/*
 * Contract for taxpayer facts used in tax calculations: taxpayer data loaded by period or by date,
 * the PIT exemption cause for a month, and age tests against a reference date. Birth dates are
 * nullable, so each age test must answer even when none is known. GetTaxAdvanceExemptionType folds
 * a taxpayer, a check date, a period, an exemption type and a cause into one detailed value.
 */
using System;
using System.Threading.Tasks;
using Optima.Core.Common;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxpayerModels;

namespace Optima.Core.DeclarationsService.CalculateInputData.Helpers
{
    public interface ITaxpayerDataHelper
    {
        Task<Taxpayer> GetTaxpayerData(int employeeId, YearMonth yearMonth);
        Task<Taxpayer> GetTaxpayerData(int id, DateTime date);
        Task<TaxAdvanceExemptionCause> GetPitExemption(int employeeId, int year, int month);
        bool CheckIsUnder26Age(DateTime referenceDate, DateTime? birthDate);
        bool CheckIsRetirementAge(DateTime referenceDate, DateTime? birthDate, string gender);
        TaxAdvanceExemptionDetailedType GetTaxAdvanceExemptionType(Taxpayer taxpayer, DateTime dateOfCheck, YearMonth yearMonth, TaxAdvanceExemptionType taxAdvanceExemption, TaxAdvanceExemptionCause taxAdvanceExemptionCause);
    }
}
