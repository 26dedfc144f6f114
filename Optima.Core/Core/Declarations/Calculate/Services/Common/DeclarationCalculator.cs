using Microsoft.Extensions.DependencyInjection;
using Optima.Results;
using System;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    /// <summary>
    /// <inheritdoc cref="IDeclarationCalculator"/>
    /// </summary>
    public class DeclarationCalculator : IDeclarationCalculator
    {
        private readonly IServiceProvider _serviceProvider;

        public DeclarationCalculator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// The calculator registered for T calculates; one that is permissible does so only when
        /// the operator holds its permission.
        /// </summary>
        public async Task<OptimaResult> Calculate<T>(int year, int month, bool lockAfterCalculation) where T : ICalculable
        {
            var calculator = _serviceProvider.GetRequiredService<T>();
            if (calculator is IPermissible permissible)
            {
                var permitted = await permissible.OperatorHasPermissions();
                if (permitted.IsFail)
                {
                    return permitted;
                }
            }

            return await calculator.Calculate(year, month, lockAfterCalculation);
        }
    }
}
