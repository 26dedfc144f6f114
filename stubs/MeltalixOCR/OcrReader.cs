// Stands in for the OCR library's (MeltalixOCR) reader: gives the invoice model for a scanned
// file. Its store maps a file's content to the invoice read from it (Learn); else it reads the
// invoice from the XML file of the same name beside the scanned file (the Faktura XML the program
// keeps); any other file gives an invoice with nothing recognised.
namespace MeltalixOCR
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Security.Cryptography;
    using MeltalixOCR.DaneFaktury;

    public static class OcrReader
    {
        static readonly ConcurrentDictionary<string, string> read = new ConcurrentDictionary<string, string>();

        static string Key(byte[] content)
        {
            using (var sha = SHA256.Create()) return Convert.ToBase64String(sha.ComputeHash(content));
        }

        public static void Learn(byte[] content, Faktura faktura)
        {
            read[Key(content)] = Faktura.SerializeObject(faktura);
        }

        public static Faktura Read(string file)
        {
            if (read.TryGetValue(Key(File.ReadAllBytes(file)), out var xml))
                return Faktura.DeserializeXml(xml);
            var plik = XmlOf(file);
            return File.Exists(plik) ? Faktura.DeserializeXml(File.ReadAllText(plik)) : new Faktura();
        }

        /// <summary>
        /// The XML file of the scanned file's name, beside it.
        /// </summary>
        public static string XmlOf(string file)
        {
            return Path.ChangeExtension(file, ".xml");
        }
    }
}
