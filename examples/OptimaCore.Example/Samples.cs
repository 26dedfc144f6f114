using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Optima.Core.Abstractions;

namespace OptimaCore.Example
{
    /// <summary>
    /// Reads a job's sample (JSON) and fills the stand-in host from it: "tables" (table name: rows,
    /// each table emptied first) go into the stand-in database, "configuration" (key: value) into the
    /// host's configuration. The rest of the sample is the job's own input.
    /// </summary>
    public static class Samples
    {
        public static JObject Load(IServiceProvider services, string path)
        {
            var sample = JObject.Parse(File.ReadAllText(path));
            var database = services.GetRequiredService<HostDatabase>();
            foreach (var table in (sample["tables"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                database.Execute("DELETE FROM " + table.Name);
                foreach (var row in table.Value.Children<JObject>())
                {
                    database.Insert(table.Name, row.Properties().ToDictionary(p => p.Name, p => Value((JValue)p.Value)));
                }
            }

            var configuration = services.GetRequiredService<IOptimaConfiguration>();
            foreach (var setting in (sample["configuration"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                if (setting.Value.Type == JTokenType.Boolean)
                {
                    configuration.SetValue(setting.Name, (bool)setting.Value);
                }
                else if (setting.Value.Type == JTokenType.Integer)
                {
                    configuration.SetValue(setting.Name, (int)setting.Value);
                }
                else
                {
                    configuration.SetValue(setting.Name, (string)setting.Value);
                }
            }

            return sample;
        }

        /// <summary>A date ("2025-03-31", with a time or not) goes in as a date, as the host's own rows do.</summary>
        private static object Value(JValue value) =>
            value.Value is string text && Regex.IsMatch(text, @"^\d{4}-\d{2}-\d{2}([ T]\d{2}:\d{2}(:\d{2})?)?$") ? DateTime.Parse(text, CultureInfo.InvariantCulture) : value.Value;
    }
}
