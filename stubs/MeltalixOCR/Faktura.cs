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
        public Kontrahent Kontrahent { get; set; } = new Kontrahent();
        public PlatnoscClass Platnosc { get; set; } = new PlatnoscClass();
        public DataClass DataDostawy { get; set; } = new DataClass();
        public TerminClass Termin { get; set; } = new TerminClass();
        public PozycjeFvat PozycjeFvat { get; set; } = new PozycjeFvat();
        public KategoriaClass Kategoria { get; set; } = new KategoriaClass();
        public KategoriaClass KategoriaEva { get; set; } = new KategoriaClass();
        public NumerRejestracyjnyClass NumerRejestracyjny { get; set; } = new NumerRejestracyjnyClass();
        public System.Collections.Generic.List<ValuesItems> Items { get; set; } = new System.Collections.Generic.List<ValuesItems>();
        public System.Collections.Generic.List<KodJpkVatClass> KodyJpkVAT { get; set; } = new System.Collections.Generic.List<KodJpkVatClass>();
        /// <summary>The invoice was checked and approved by a user.</summary>
        public bool IsCorrect { get; set; }
        public bool IsKorekta { get; set; }
        /// <summary>The invoice is under reverse charge: its lines are not taxed by the seller.</summary>
        public bool IsInverted { get; set; }
        /// <summary>The purchase kind, deduction method (index) and special VAT case chosen for the invoice, when chosen.</summary>
        public int? RodzajId { get; set; }
        public int? Odliczenia { get; set; }
        public int? PrzypadekSzczegolny { get; set; }
        public string KorektaNumer { get; set; } = string.Empty;
        public string Rejestr { get; set; } = string.Empty;
        public string Platnik { get; set; } = string.Empty;
        public string Currency { get; set; } = string.Empty;
        /// <summary>The id of the invoice's currency in the accounting program.</summary>
        public object WaluteId { get; set; }
        public string DataKursu { get; set; } = string.Empty;
        public string DataZakupu { get; set; } = string.Empty;
        public string DataOperacji { get; set; } = string.Empty;
        public string Opis { get; set; } = string.Empty;
        public string DataWystawienia { get; set; } = string.Empty;
        public string ObowiazekPodatkowy { get; set; } = string.Empty;
        public string PrawoDoOdliczenia { get; set; } = string.Empty;
        public string OkresVAT { get; set; } = string.Empty;
        public bool RozliczajWDeklaracjiVAT { get; set; }
        public bool JPK_FA { get; set; }
        public bool MetodaKasowa { get; set; }
        public bool MPP { get; set; }
        public bool PlatnoscVatPLN { get; set; }
        public bool Zaplacono { get; set; }
        /// <summary>The accounting program's kind of transaction.</summary>
        public int Export { get; set; }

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
