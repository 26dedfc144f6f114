/*
 * Turns a stored printout definition string into raw bytes. The text is encoded with code page
 * 1250 and then unescaped when the definition is compressed or uses the Crystal engine. Compressed
 * definitions are then passed through the supplied decompressor. Unescaping must run before
 * decompression, because the compressed bytes are stored in escaped form.
 */
using Optima.Printing.Abstractions.Services;
using Optima.Printing.Enums;
using System;
using System.Text;

namespace Optima.Printing.Helpers
{
    internal static class PrintoutDefinitionDecoder
    {
        public static byte[] Decode(string definition, bool isCompressed, PrintoutEngineType printoutEngineType, IPrintDecompressor printDecompressor)
        {
            var decode = isCompressed || printoutEngineType == PrintoutEngineType.Crystal;

            var bytes = EncodeStringToWindows1250Bytes(definition);

            if (decode)
            {
                bytes = UUDecode(bytes);
            }

            if (isCompressed)
            {
                bytes = printDecompressor.Decompress(bytes);
            }

            return bytes;
        }

        private static byte[] EncodeStringToWindows1250Bytes(string value)
        {
            // On .NET Core and later, code page 1250 is available only after a code pages encoding
            // provider has been registered.
            var windows1250 = Encoding.GetEncoding(1250);
            return windows1250.GetBytes(value);
        }

        /// <summary>
        /// Escaped bytes are undone as follows: 1,1 becomes 0, 1,2 becomes 1, and other nonzero
        /// bytes are copied. A raw 0, or 1 followed by anything else, throws. For example,
        /// 41,1,1,1,2,42 decodes to 41,0,1,42.
        /// </summary>
        private static byte[] UUDecode(byte[] source)
        {
            // The buffer is sized for the worst case of no escapes and trimmed to the written
            // length at the end.
            var result = new byte[source.Length];

            int i = 0;
            int j = 0;
            while (i < source.Length)
            {
                if (source[i] == 1)
                {
                    // A 1 as the last byte reads past the end and throws IndexOutOfRangeException
                    // instead of the decoding exception.
                    if (source[i + 1] == 1)
                    {
                        result[j] = 0;
                        // Skips the second byte of the escape pair; the loop's own increment then
                        // moves past it.
                        i += 1;
                    }
                    else if (source[i + 1] == 2)
                    {
                        result[j] = 1;
                        i += 1;
                    }
                    else
                    {
                        throw new Exception("Error decoding printout");
                    }
                }
                else
                {
                    if (source[i] == 0)
                    {
                        throw new Exception("Error decoding printout");
                    }
                    result[j] = source[i];
                }

                i++;
                j++;
            }

            Array.Resize(ref result, j);
            return result;
        }
    }
}
