using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Meltalix.Business.MeltalixLite
{
    /// <summary>
    /// An invoice sent in through the web, as the web panels import it: number, date, seller and
    /// VAT lines; kept as XML in the document's data.
    /// </summary>
    public class Faktura
    {
        public string NrFaktury { get; set; } = string.Empty;
        public DateTime DataDok { get; set; }
        public Kontrahent Kontrahent { get; set; } = new Kontrahent();
        public List<Pozycja> PozycjeFvat { get; set; } = new List<Pozycja>();

        public static Faktura Deserialize(string xml)
        {
            using (var r = new StringReader(xml))
                return (Faktura)new XmlSerializer(typeof(Faktura)).Deserialize(r);
        }
    }
}
