/*
 * Encrypts plain text, or objects serialized as XML with optional compression, and returns the
 * result as Base64 text.
 */
namespace CALVILIO.POS.Infrastructure.Crypto
{
    public interface IAgoraCryptoServiceProvider
    {
       string EncryptTextToBase64(string text);

       string EncryptXmlToBase64<T>(T value);

       string EncryptAndCompressXmlToBase64<T>(T value);
    }
}
