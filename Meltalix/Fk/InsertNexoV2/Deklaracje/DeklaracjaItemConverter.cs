/*
 * Reads a JSON object into the concrete declaration class picked by its numeric typ property, so
 * IDeklaracjaItem values can be deserialized. An object with no properties and a typ with no
 * mapping both give null; CIT8 and CIT8B share CitDeklaracja. Writing is not supported.
 */
using Common.Enums;
using Meltalix.Data.DeklItems;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Logic.Core;
using System;
using System.Linq;
using Fk.InsertNexoV2.Dialogs;
using System.Windows.Forms;
using Common.Functions;
using Fk.InsertNexoV2;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fk.InsertNexoV2.Deklaracje
{
	public class DeklaracjaItemConverter : JsonConverter<IDeklaracjaItem>
	{
		/// <summary>
		/// With CanWrite false the serializer writes declarations with its default handling and
		/// never calls WriteJson.
		/// </summary>
		public override bool CanWrite { get { return false; } }

		public override void WriteJson(JsonWriter writer, IDeklaracjaItem value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override IDeklaracjaItem ReadJson(JsonReader reader, Type objectType, IDeklaracjaItem existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			var jObject = JObject.Load(reader);
			// An empty object such as {} becomes null rather than a declaration with default
			// values.
			if (!jObject.Properties().Any())
				return null;

			Type typDekl;
			switch ((TypDeklaracji)Convert.ToInt32(jObject["typ"]))
			{
				case TypDeklaracji.VAT7: typDekl = typeof(Vat7Deklaracja); break;
				case TypDeklaracji.VAT9M: typDekl = typeof(Vat9MDeklaracja); break;
				case TypDeklaracji.CIT8: typDekl = typeof(CitDeklaracja); break;
				case TypDeklaracji.CIT8B: typDekl = typeof(CitDeklaracja); break;
				case TypDeklaracji.PIT5: typDekl = typeof(Pit5Deklaracja); break;
				default: return null;
			}
			// Populated, not ToObject: the serializer would hand a declaration class back to this
			// converter (it converts everything assignable to IDeklaracjaItem) without end.
			var result = Activator.CreateInstance(typDekl);
			serializer.Populate(jObject.CreateReader(), result);
			return (IDeklaracjaItem)result;
		}
	}
}
