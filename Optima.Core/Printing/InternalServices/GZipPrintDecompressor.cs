/*
 * The default decompressor: inflates a GZip byte array fully in memory and returns the result.
 * Data that is not valid GZip throws InvalidDataException from GZipStream.
 */
using Optima.Printing.Abstractions.Services;
using System.IO;
using System.IO.Compression;

namespace Optima.Printing.InternalServices
{
    public class GZipPrintDecompressor : IPrintDecompressor
    {
        public byte[] Decompress(byte[] data)
        {
            using(var inputStream = new MemoryStream(data))
            using(var decompressStream = new GZipStream(inputStream, CompressionMode.Decompress))
            using(var outputStream = new MemoryStream())
            {
                decompressStream.CopyTo(outputStream);
                return outputStream.ToArray();
            }
        }
    }
}
