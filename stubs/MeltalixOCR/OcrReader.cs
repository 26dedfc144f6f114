// Stands in for the OCR library's (MeltalixOCR) reader: gives the invoice model for a scanned
// file. Its store maps a file's content to the invoice read from it (Learn); a file it does not
// know gives an invoice with nothing recognised.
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
            return read.TryGetValue(Key(File.ReadAllBytes(file)), out var xml) ? Faktura.DeserializeXml(xml) : new Faktura();
        }
    }
}
