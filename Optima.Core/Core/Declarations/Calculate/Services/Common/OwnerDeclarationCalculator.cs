using CDNDeklaracje;
using Optima.Core.Common;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Pit.Dto;
using Optima.Results;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    /// <summary>
    /// The flow of the owners' declarations: when the company submits them, each owner who settles
    /// on the calculator's form and has none of the type for the period yet gets one calculated:
    /// the tax return for the year, the income statement (advance payment) for the month.
    /// </summary>
    public abstract class OwnerDeclarationCalculator : ICalculable, IPermissible
    {
        protected readonly IDeclarationCalculationDataHelper DataHelper;
        private readonly IDeclarationCalculationHelper _calculationHelper;
        private readonly IDeclarationCalculationResourceService _resources;

        protected OwnerDeclarationCalculator(IDeclarationCalculationDataHelper dataHelper,
            IDeclarationCalculationHelper calculationHelper,
            IDeclarationCalculationResourceService resources)
        {
            DataHelper = dataHelper;
            _calculationHelper = calculationHelper;
            _resources = resources;
        }

        /// <summary>The type that names the calculation in messages and the permission it needs.</summary>
        protected abstract TypDeklarEnum DeclarationType { get; }
        protected abstract string ConfigurationKey { get; }
        protected abstract bool IsAdvancePayment { get; }
        protected abstract Task<IOwner[]> Owners(int year, int month);

        /// <summary>The type of the owner's declaration: their tax return's unless overridden.</summary>
        protected virtual TypDeklarEnum DeclarationTypeFor(IOwner owner) => owner.TaxReturnType;

        public Task<OptimaResult> OperatorHasPermissions() => DataHelper.CheckOperatorHasPermission((int)DeclarationType);

        public async Task<OptimaResult> Calculate(int year, int month, bool lockAfterCalculation)
        {
            var name = DeclarationType.GetDeclarationGroupName();
            if (!DataHelper.CompanySubmitsDeclaration(ConfigurationKey))
            {
                return OptimaResult.Fail(IsAdvancePayment
                    ? _resources.Warn.CompanyDoesntSubmitAdvancePayment(name)
                    : _resources.Warn.CompanyDoesntSubmitTaxReturn(name));
            }

            var period = new YearMonth(year, IsAdvancePayment ? month : 12);
            var owners = await Owners(period.Year, period.Month);
            if (owners.Length == 0)
            {
                return OptimaResult.Ok(_resources.Warn.NoOwners(name));
            }

            var results = new List<OptimaResult>();
            foreach (var owner in owners)
            {
                var type = DeclarationTypeFor(owner);
                if (await DataHelper.IsDeclarationCalculatedAlready(owner.Id, type, period.Year, period.Month))
                {
                    results.Add(OptimaResult.Ok(_resources.Warn.OwnerDeclarationCalculatedAlready(type.GetDeclarationGroupName(), owner.Name, period.ToString())));
                }
                else
                {
                    results.Add(IsAdvancePayment
                        ? await _calculationHelper.CalculateIncomeStatementForOwner(owner, period.Year, period.Month, type)
                        : await _calculationHelper.CalculateTaxReturnForOwner(owner, period.Year, period.Month, lockAfterCalculation));
                }
            }

            return OptimaResult.MergeAllOk(results);
        }
    }
}
