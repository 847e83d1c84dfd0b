/*
 * Encrypts bytes into Base64 text and decrypts Base64 text back into bytes; implementations are
 * disposable.
 */
namespace CALVILIO.POS.Infrastructure.Crypto
{
    public interface IHttpCryptoService : IDisposable
    {
        string EncryptToBase64String(byte[] bytes);

        byte[] DecryptFromBase64String(string text);
    }
}
