/*
 * Hybrid encryption. A fresh AES key and IV encrypt the data, and the AES key is wrapped with the
 * RSA key using PKCS#1 key exchange. The output is laid out as wrapped key, then IV, then
 * ciphertext. Decryption reads the parts back by their lengths, so both sides must use RSA keys of
 * the same size.
 */
using System.IO;
using System.Security.Cryptography;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class RSACryptoServiceProviderExtensions
    {
        public static byte[] EncryptSymmetric(this RSACryptoServiceProvider rsa, byte[] data)
        {
            using (var aes = Aes.Create())
            using (var aesEncryptorTransform = aes.CreateEncryptor())
            {
                var encryptedData = aesEncryptorTransform.TransformFinalBlock(data, 0, data.Length);

                byte[] encryptedKey = new RSAPKCS1KeyExchangeFormatter(rsa).CreateKeyExchange(aes.Key);

                // With a 2048-bit RSA key and a 16-byte AES IV, the result is 256 + 16 + the
                // ciphertext length bytes.
                var result = new byte[encryptedKey.Length + aes.IV.Length + encryptedData.Length];

                global::System.Buffer.BlockCopy(encryptedKey, 0, result, 0, encryptedKey.Length);
                global::System.Buffer.BlockCopy(aes.IV, 0, result, encryptedKey.Length, aes.IV.Length);
                global::System.Buffer.BlockCopy(encryptedData, 0, result, encryptedKey.Length + aes.IV.Length, encryptedData.Length);

                return result;
            }
        }

        public static byte[] DecryptSymmetric(this RSACryptoServiceProvider rsa, byte[] value)
        {
            Aes aes = Aes.Create();

            // Shifting right by 3 turns the key size in bits into bytes, which is the length of
            // the wrapped key. For example, 2048 becomes 256.
            int bitSize = (rsa.KeySize >> 3);
            byte[] key = new byte[bitSize];
            global::System.Buffer.BlockCopy(value, 0, key, 0, key.Length);
            byte[] unprotectedKey = new RSAPKCS1KeyExchangeDeformatter(rsa).DecryptKeyExchange(key);

            // The IV length comes from a newly created Aes instance, so it has to match the IV
            // length used by EncryptSymmetric.
            byte[] iv = new byte[aes.IV.Length];
            global::System.Buffer.BlockCopy(value, key.Length, iv, 0, iv.Length);

            // The ciphertext is whatever follows the wrapped key and the IV.
            return aes
                .CreateDecryptor(unprotectedKey, iv)
                .TransformFinalBlock(value, key.Length + iv.Length, value.Length - (key.Length + iv.Length));
        }
    }
}
