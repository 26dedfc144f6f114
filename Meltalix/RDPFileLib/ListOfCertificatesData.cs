using System.Xml.Serialization;

namespace RDPFileLib
{
    [XmlRoot("Crts")]
    public class ListOfCertificatesData
    {
        /// <summary>
        /// Each certificate becomes a repeated Crt element directly under Crts, with no wrapping
        /// array element.
        /// </summary>
        [XmlElement(ElementName = "Crt")]
        public CertificateData[] Certificates;
    }
}
