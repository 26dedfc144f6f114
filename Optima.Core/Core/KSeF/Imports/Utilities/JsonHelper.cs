using System.Text.Json;

namespace Optima.Core.KSeF.Imports.Utilities
{
    /// <summary>
    /// The JSON copy of a downloaded invoice entity kept with the imported record.
    /// </summary>
    public static class JsonHelper
    {
        public static string Serialize(object value)
        {
            return value == null ? null : JsonSerializer.Serialize(value, value.GetType());
        }
    }
}
