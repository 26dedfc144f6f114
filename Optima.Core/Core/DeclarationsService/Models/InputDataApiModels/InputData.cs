/*
 * Wraps typed declaration details with printing, submission and navigation flags, and turns them
 * into indented JSON or a hash. ToJson serializes the whole object and then inserts any
 * attachments into the DeclarationData section. The hash covers only the details, through
 * ToNamedJson, so a change to the other flags leaves it unchanged.
 */
using System;
using System.Collections.Immutable;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json.Serialization;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using ConverterSet;
using DeclarationDataJsonConverters;
using DeclarationJsonHelpers;


namespace Optima.Core.DeclarationsService.Models.InputDataApiModels;

public class InputData<T> : IInputData<T> where T : Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.IDeclarationDetails, new()
{
    public string FilledDeclaration { get; set; }

    public IDeclarationData<T> DeclarationData { get; set; } = new DeclarationData<T>();


    [JsonIgnore]
    public T DeclarationDetails
    {
        get => DeclarationData.DeclarationDetails;
        set => DeclarationData.DeclarationDetails = value;
    }

    [JsonIgnore]
    Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.IDeclarationDetails IInputData.DeclarationDetails
    {
        get => DeclarationDetails;
        // A null value also fails the type test and throws, so details cannot be cleared through
        // the interface.
        set
        {
            if (value is T typed)
            {
                DeclarationDetails = typed;
            }
            else throw new InvalidCastException($"Expected {typeof(T)}, but got {value?.GetType()}");
        }
    }
    public int DeclarationId { get; set; } = 1;
    public bool ReadOnlyDeclaration { get; set; }
    public int System { get; set; } = 1;
    public string PrinterName { get; set; }
    public bool InstantSubmit { get; set; }
    public bool DocumentChanged { get; set; } = true;

    public int NavigationButtons { get; set; }

    /// <summary>
    /// Recomputed on every read. Because it has no JsonIgnore, serializing this object also
    /// computes the hash.
    /// </summary>
    public string InputDataHash => GetInputDataHash();

    public string ToJson()
    {
        // The converter is built for the runtime type of the details rather than for T, so a
        // derived instance gets a converter for its own type. Null details throw at this call.
        var currentType = DeclarationData.DeclarationDetails.GetType();
        var serializer = Activator.CreateInstance(typeof(DeclarationDataJsonConverter<>).MakeGenericType(currentType));

        var settings = new JsonSerializerSettings
        {
            Converters = { (JsonConverter)serializer, new DecimalJsonConverter() },
            Formatting = Formatting.Indented,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true }
        };
        return CreateJsonObject(settings).ToString();
    }

    private JObject CreateJsonObject(JsonSerializerSettings settings)
    {
        // The typed DeclarationDetails property is ignored here; the details are written only
        // through DeclarationData.
        var json = JObject.FromObject(this, JsonSerializer.Create(settings));

        if (DeclarationData.DeclarationDetails is IDeclarationAttachments attachments)
        {
            var dataToken = (JObject)json["DeclarationData"];
            // When the marker property is present, each attachment is placed directly after it;
            // otherwise each is placed first. Either way, later attachments land ahead of earlier
            // ones, so attachments A then B come out as marker, B, A.
            var propertyNameMarker = dataToken.Property("Deklaracja_PIT11");
            foreach (var attachment in attachments.Attachments)
            {
                var filedName =
                    DeclarationsNameMapping.DeclarationNameForJsonDictionary
                        .GetValueOrDefault(attachment.GetType(), attachment.GetType().Name);
                var token = JToken.FromObject(attachment, JsonSerializer.Create(settings));
                // An attachment that serializes with no values is written as null. For example, a
                // PitRDto with no monthly amounts has every member ignored or skipped, gives an
                // empty object, and becomes null.
                token = token.HasValues ? token : JValue.CreateNull();
                if (propertyNameMarker != null)
                {
                    propertyNameMarker.AddAfterSelf(new JProperty(filedName, token));
                }
                else
                {
                    dataToken.AddFirst(new JProperty(filedName, token));
                }
            }
        }
        return json;
    }

    private string GetInputDataHash()
    {
        string details = DeclarationData.DeclarationDetails.ToNamedJson();
        using SHA1Managed sha1 = new SHA1Managed();
        // The named JSON is hashed as UTF-8 with SHA-1, giving 20 bytes. Each byte is written as
        // two uppercase hex digits, so 0x0A becomes 0A and the result is 40 characters long.
        var bytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(details));
        StringBuilder sb = new StringBuilder(bytes.Length * 2);
        foreach (var b in bytes)
            sb.Append(b.ToString("X2"));

        return sb.ToString();
    }
}
