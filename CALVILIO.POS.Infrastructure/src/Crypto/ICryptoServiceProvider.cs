/*
 * Encrypts either plain text or any value rendered as XML, returning base64 strings.
 */
namespace CALVILIO.POS.Infrastructure.Crypto
{
    public interface ICryptoServiceProvider
    {
        string EncryptTextToBase64(string text);
        string EncryptXmlToBase64<T>(T value);
    }
}
