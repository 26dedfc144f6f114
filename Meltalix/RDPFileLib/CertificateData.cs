using System;
using System.Xml.Serialization;

namespace RDPFileLib
{
    [XmlType("Crt")]
    public class CertificateData
    {
        /// <summary>
        /// XmlSerializer writes the byte array as base64 text inside Dat.
        /// </summary>
        [XmlElement(ElementName = "Dat")]
        public Byte[] RawData;

        [XmlElement(ElementName = "FrN")]
        public string FriendlyName;

    }
}
