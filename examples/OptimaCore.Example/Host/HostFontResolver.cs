// The host's stand-in: the font of the stand-in printout engine's PDFs, DejaVu Sans from the system's
// fonts (Debian's fonts-dejavu-core), for PDFsharp, which finds no fonts of its own off Windows.
using System.IO;
using PdfSharp.Fonts;

namespace OptimaCore.Example.Host
{
    public class HostFontResolver : IFontResolver
    {
        private const string Folder = "/usr/share/fonts/truetype/dejavu/";

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
            new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");

        public byte[] GetFont(string faceName) => File.ReadAllBytes(Folder + faceName + ".ttf");
    }
}
