/*
 * Encrypt turns plain text into encrypted text, and Decrypt takes encrypted text back to plain
 * text.
 */
namespace Optima.Core.KSeF.Token
{
    public interface ITokenProtector
    {
        string Encrypt(string plainText);
        string Decrypt(string encryptedText);
    }
}
