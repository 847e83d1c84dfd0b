/*
 * Encrypts bytes to Base64 text and decrypts them back with one RSA key pair that is loaded or
 * created lazily on first use. The pair lives in an http.keys file in the application directory:
 * an existing file is loaded, otherwise a fresh pair is generated and written there with its
 * private parameters, so later instances reuse the same key. Dispose releases the provider only if
 * it was ever created.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Crypto.Impl
{
    public class HttpCryptoService : IHttpCryptoService, IDisposable
    {
        private readonly Lazy<RSACryptoServiceProvider> rsa;

        public HttpCryptoService(IFileSystem fileSystem, ISystemEnvironment environment)
        {
            rsa = new Lazy<RSACryptoServiceProvider>(() =>
                {
                    string keyFilename = Path.Combine(environment.ApplicationLocation, "http.keys");
                    RSACryptoServiceProvider provider = new RSACryptoServiceProvider();

                    if (fileSystem.ExistsFile(keyFilename))
                    {
                        provider.FromXmlString(fileSystem.ReadAllText(keyFilename));
                        return provider;
                    }

                    // Passing true includes the private parameters, which DecryptFromBase64String
                    // needs once the file is read back.
                    string serializedHttpKeys = provider.ToXmlString(true);
                    fileSystem.WriteAllText(keyFilename, serializedHttpKeys);
                    return provider;
                });
        }

        public string EncryptToBase64String(byte[] bytes)
        {
            var encryptedValue = rsa.Value.EncryptSymmetric(bytes);
            return Convert.ToBase64String(encryptedValue);
        }

        public byte[] DecryptFromBase64String(string text)
        {
            return rsa.Value.DecryptSymmetric(Convert.FromBase64String(text));
        }

        public void Dispose()
        {
            if (rsa.IsValueCreated)
            {
                rsa.Value.Dispose();
            }
        }
    }
}
