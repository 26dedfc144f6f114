// Stand-in for the accounting host's COM automation API, library CDNDeklaracje: the e-declaration
// object as the service library's e-declaration commands call it, for the login it is given. It
// generates a calculated declaration's XML (its form, period and calculated values, naming the schema
// the gate publishes), signs an XML with the company's key and sends it to the e-declaration gate
// (stubs/EDeclarationGate), keeping the reference number on the declaration, and receives the receipt
// (UPO) of the sent declaration from the gate.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;

namespace CDNDeklaracje
{
    public partial class Deklaracja2
    {
        /// <summary>The reference number the gate gave the sent declaration.</summary>
        public string NumerReferencyjny { get; set; }

        /// <summary>The receipt (UPO) of the sent declaration.</summary>
        public string UPO { get; set; }

        /// <summary>The values of the calculated declaration; none before Policz.</summary>
        internal IReadOnlyDictionary<string, object> Wartosci => values;
    }

    public partial class EDeklaracjaClass
    {
        private static readonly ConcurrentDictionary<string, RSA> companyKeys = new ConcurrentDictionary<string, RSA>();

        public string GenerujXML(IDeklaracja2 deklaracja)
        {
            SignedIn();
            var declaration = (Deklaracja2)deklaracja;
            if (declaration.Wartosci.Count == 0)
            {
                throw new COMException("Deklaracja nie jest policzona.");
            }

            XNamespace ns = EDeclarationGate.Namespace, xsi = "http://www.w3.org/2001/XMLSchema-instance";
            return new XElement(ns + "Deklaracja",
                new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                new XAttribute(xsi + "schemaLocation", ns.NamespaceName + " " + EDeclarationGate.SchemaLocation),
                new XElement(ns + "Naglowek",
                    new XElement(ns + "KodFormularza", (int)declaration.TypDeklar),
                    new XElement(ns + "Rok", declaration.Rok),
                    new XElement(ns + "Miesiac", declaration.Miesiac)),
                new XElement(ns + "Pozycje", declaration.Wartosci.Select(v => new XElement(ns + "Pozycja", new XAttribute("Nazwa", v.Key), v.Value)))).ToString();
        }

        /// <summary>Signs the XML with the company's key and sends it; the gate's refusal comes back as the host's error.</summary>
        public string Wyslij(IDeklaracja2 deklaracja, string xml)
        {
            SignedIn();
            var document = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            try
            {
                document.LoadXml(xml);
                var key = companyKeys.GetOrAdd(Login.Firm?.Name ?? string.Empty, _ => RSA.Create());
                var signed = new SignedXml(document) { SigningKey = key };
                var reference = new Reference(string.Empty);
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signed.AddReference(reference);
                signed.KeyInfo.AddClause(new RSAKeyValue(key));
                signed.ComputeSignature();
                document.DocumentElement.AppendChild(document.ImportNode(signed.GetXml(), true));
                ((Deklaracja2)deklaracja).NumerReferencyjny = EDeclarationGate.Submit(document.OuterXml);
            }
            catch (Exception e) when (e is XmlException || e is InvalidOperationException)
            {
                throw new COMException(e.Message);
            }

            return ((Deklaracja2)deklaracja).NumerReferencyjny;
        }

        /// <summary>The receipt of the sent declaration, kept on it; null for a declaration not sent.</summary>
        public string OdbierzUPO(IDeklaracja2 deklaracja)
        {
            SignedIn();
            var declaration = (Deklaracja2)deklaracja;
            declaration.UPO = EDeclarationGate.Receipt(declaration.NumerReferencyjny);
            return declaration.UPO;
        }

        private void SignedIn()
        {
            if (Login == null)
            {
                throw new COMException("Obiekt e-Deklaracji nie ma zalogowania.");
            }
        }
    }
}
