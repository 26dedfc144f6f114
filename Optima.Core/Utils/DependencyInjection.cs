using Microsoft.Extensions.DependencyInjection;
using Optima.Utils.DynamicLanguage.Services;
using DynamicLanguageFactories;

namespace Optima.Utils
{
    /// <summary>
    /// Rozszerzenia DI dla modułu Utils.
    /// Zawiera metody do rejestrowania wszystkich usług dynamicznego języka definicji raportów.
    /// </summary>
    public static class DependencyInjection
    {
        /// <summary>
        /// Dodaje wszystkie usługi dynamicznego języka do kolekcji serwisów.
        /// Domyślnie zarejestrowany jest <see cref="DynamicLanguageFactory"/>.
        /// </summary>
        /// <param name="services">Kolekcja serwisów.</param>
        /// <param name="serviceLifetime">Czas życia serwisów (domyślnie Singleton).</param>
        /// <returns>Ta sama kolekcja serwisów — umożliwia łańcuchowe wywołania.</returns>
        public static IServiceCollection AddDynamicLanguageServices(
            this IServiceCollection services,
            ServiceLifetime serviceLifetime = ServiceLifetime.Singleton)
        {
            // Domyślna fabryka dynamicznego języka
            services.Add(new ServiceDescriptor(typeof(IDynamicLanguageFactory), typeof(DynamicLanguageFactory), serviceLifetime));

            // Add appends without checking for an earlier registration, so calling this twice
            // leaves two descriptors: resolving the interface yields the last one, IEnumerable
            // resolution yields both. A null collection throws NullReferenceException.
            return services;
        }
    }
}
