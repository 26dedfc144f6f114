/*
 * Contract for writing a declaration adapter in parts: the header, numbered sections, the footer
 * and two boolean flags.
 */
using DeclarationDetailsModels;

namespace DeclarationWriting
{
    internal interface IDeclarationWriter
    {
        void WriteHeader(DeclarationDetailsAdapter declaration);
        void WriteSection(DeclarationDetailsAdapter declaration, int section);
        void WriteFooter(DeclarationDetailsAdapter declaration);
        void WriteFlags(DeclarationDetailsAdapter declaration, bool firstFlag, bool secondFlag);
    }
}
