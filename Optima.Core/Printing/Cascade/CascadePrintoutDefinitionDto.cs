/*
 * JSON form of a cascade printout definition, read and written with Newtonsoft.Json. Serialize
 * applies a custom contract resolver, while both Deserialize overloads use default settings and
 * the [JsonConstructor] constructor. The byte overload decodes the text as code page 1250 and then
 * goes through the string overload.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Optima.Printing.Cascade.Serialization;

namespace Optima.Printing.Cascade
{
    public class CascadePrintoutDefinitionDto
    {
        [JsonConstructor]
        public CascadePrintoutDefinitionDto(ICollection<CascadePrintoutRecordsetDto> recordSets)
        {
            RecordSets = recordSets;
        }

        public ICollection<CascadePrintoutRecordsetDto> RecordSets { get; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this,
                new JsonSerializerSettings
                {
                    ContractResolver = new CascadePrintoutDefinitionContractResolver()
                });
        }

        public static CascadePrintoutDefinitionDto Deserialize(string printoutDefinition)
        {
            // Returns null when the text is the JSON literal null.
            return JsonConvert.DeserializeObject<CascadePrintoutDefinitionDto>(printoutDefinition);
        }

        public static CascadePrintoutDefinitionDto Deserialize(byte[] printoutDefinitionBytes)
        {
            // The bytes must be in code page 1250; text stored in another encoding decodes to
            // different characters before JSON parsing starts.
            var printoutDefinition = Encoding.GetEncoding(1250).GetString(printoutDefinitionBytes);

            return Deserialize(printoutDefinition);
        }
    }
}
