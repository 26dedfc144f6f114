/*
 * Contract that takes a byte array and returns its decompressed bytes.
 */
namespace Optima.Printing.Abstractions.Services
{
    public interface IPrintDecompressor
    {
        byte[] Decompress(byte[] data);
    }
}
