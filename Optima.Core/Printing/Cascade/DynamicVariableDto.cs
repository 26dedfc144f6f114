/*
 * JSON shape of a named value. Because Value is typed object, Newtonsoft fills it with primitives
 * for scalars and JToken for objects and arrays.
 */
using Newtonsoft.Json;

namespace Optima.Printing.Cascade
{
    public class DynamicVariableDto
    {
        [JsonConstructor]
        public DynamicVariableDto(string name, object value)
        {
            Name = name;
            Value = value;
        }


        public string Name { get; }
        public object Value { get; }
    }
}
