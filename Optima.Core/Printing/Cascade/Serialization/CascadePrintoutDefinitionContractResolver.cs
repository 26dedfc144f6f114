/*
 * Filters the property list Newtonsoft builds for each type, changing only PrintoutDefinitionInfo
 * contracts; the plain Deserialize overloads use no custom settings, so this resolver affects
 * writing only.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Optima.Printing.Parameters;

namespace Optima.Printing.Cascade.Serialization
{
    /// <summary>
    /// Excludes PrintoutDefinitionInfo.UniqueId from serialized definitions; every other property
    /// is kept.
    /// </summary>
    internal class CascadePrintoutDefinitionContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(System.Type type,
            MemberSerialization memberSerialization)
        {
            var properties = base.CreateProperties(type, memberSerialization);

            if (type == typeof(PrintoutDefinitionInfo))
            {
                // Names are matched against each JsonProperty's serialized name, so this sequence
                // holds at most UniqueId.
                IEnumerable<string> propertiesToIgnore = typeof(PrintoutDefinitionInfo).GetProperties()
                    .Select(propertyInfo => propertyInfo.Name)
                    .Where(name => name == nameof(PrintoutDefinitionInfo.UniqueId));

                // Rebuilt as a new list that keeps the order of the remaining properties.
                properties = properties
                    .Where(p => !propertiesToIgnore.Contains(p.PropertyName))
                    .ToList();
            }

            return properties;
        }
    }
}
