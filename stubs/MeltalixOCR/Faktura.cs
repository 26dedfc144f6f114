// Stands in for the OCR library's (MeltalixOCR) invoice model: what the OCR read from a scanned
// invoice, each field with the flag telling whether it was recognised; kept as XML.
namespace MeltalixOCR.DaneFaktury
{
    using System.IO;
    using System.Xml.Serialization;

    public class Faktura
    {
        public NrFakturyClass NrFaktury { get; set; } = new NrFakturyClass();
        public DataClass Data { get; set; } = new DataClass();
        public KontrahentClass Kontrahent { get; set; } = new KontrahentClass();
        public PlatnoscClass Platnosc { get; set; } = new PlatnoscClass();

        public static Faktura DeserializeXml(string xml)
        {
            using (var reader = new StringReader(xml))
                return (Faktura)new XmlSerializer(typeof(Faktura)).Deserialize(reader);
        }

        public static string SerializeObject(Faktura faktura)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(Faktura)).Serialize(writer, faktura);
                return writer.ToString();
            }
        }
    }
}
