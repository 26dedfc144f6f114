// Stand-in for the public e-declaration gateway of the tax office and ZUS, the remote service the
// host's e-declaration object sends declarations to. It publishes the schema of the declarations it
// takes (a file the documents name in xsi:schemaLocation), accepts a well-formed document carrying a
// valid enveloped XML signature and gives it a reference number; the official receipt (UPO) of a
// received document is given on a later call, by its reference number. Its store lives in process.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

public static class EDeclarationGate
{
    public const string Namespace = "urn:edeklaracje:deklaracja";

    private const string Schema =
        "<xsd:schema xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"" + Namespace + "\" targetNamespace=\"" + Namespace + "\" elementFormDefault=\"qualified\">" +
        "<xsd:simpleType name=\"TRok\"><xsd:restriction base=\"xsd:int\"><xsd:minInclusive value=\"2000\"/><xsd:maxInclusive value=\"2100\"/></xsd:restriction></xsd:simpleType>" +
        "<xsd:simpleType name=\"TMiesiac\"><xsd:restriction base=\"xsd:int\"><xsd:minInclusive value=\"1\"/><xsd:maxInclusive value=\"12\"/></xsd:restriction></xsd:simpleType>" +
        "<xsd:element name=\"Deklaracja\"><xsd:complexType><xsd:sequence>" +
        "<xsd:element name=\"Naglowek\"><xsd:complexType><xsd:sequence>" +
        "<xsd:element name=\"KodFormularza\" type=\"xsd:int\"/><xsd:element name=\"Rok\" type=\"TRok\"/><xsd:element name=\"Miesiac\" type=\"TMiesiac\"/>" +
        "</xsd:sequence></xsd:complexType></xsd:element>" +
        "<xsd:element name=\"Pozycje\"><xsd:complexType><xsd:sequence>" +
        "<xsd:element name=\"Pozycja\" minOccurs=\"1\" maxOccurs=\"unbounded\"><xsd:complexType><xsd:simpleContent><xsd:extension base=\"xsd:string\">" +
        "<xsd:attribute name=\"Nazwa\" type=\"xsd:string\" use=\"required\"/></xsd:extension></xsd:simpleContent></xsd:complexType></xsd:element>" +
        "</xsd:sequence></xsd:complexType></xsd:element>" +
        "</xsd:sequence></xsd:complexType></xsd:element></xsd:schema>";

    private static readonly ConcurrentDictionary<string, string> received = new ConcurrentDictionary<string, string>();
    private static readonly ConcurrentDictionary<string, string> receipts = new ConcurrentDictionary<string, string>();
    private static readonly Lazy<string> schemaLocation = new Lazy<string>(() =>
    {
        var path = Path.Combine(Path.GetTempPath(), "EDeclarationGate", "Deklaracja.xsd");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, Schema);
        return new Uri(path).AbsoluteUri;
    });

    /// <summary>Where the gate publishes its schema (a file URI).</summary>
    public static string SchemaLocation => schemaLocation.Value;

    /// <summary>
    /// Takes a signed document: not well-formed XML, no signature or a signature that does not
    /// verify is refused (an exception saying why); else the document gets its reference number.
    /// </summary>
    public static string Submit(string signedDocument)
    {
        var document = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
        document.LoadXml(signedDocument);
        var signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
        if (signatures.Count != 1)
        {
            throw new InvalidOperationException("Dokument nie jest podpisany.");
        }

        var signed = new SignedXml(document);
        signed.LoadXml((XmlElement)signatures[0]);
        if (!signed.CheckSignature())
        {
            throw new InvalidOperationException("Podpis dokumentu jest nieważny.");
        }

        var referenceNumber = Guid.NewGuid().ToString("N");
        received[referenceNumber] = signedDocument;
        return referenceNumber;
    }

    /// <summary>The receipt (UPO) of a received document, made once; null for a reference number the gate did not give.</summary>
    public static string Receipt(string referenceNumber)
    {
        if (referenceNumber == null || !received.TryGetValue(referenceNumber, out var document))
        {
            return null;
        }

        return receipts.GetOrAdd(referenceNumber, number =>
        {
            using var sha = SHA256.Create();
            return new XElement("Potwierdzenie",
                new XElement("NumerReferencyjny", number),
                new XElement("SkrotDokumentu", Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(document)))),
                new XElement("DataWplyniecia", DateTime.Now.ToString("s"))).ToString();
        });
    }
}
