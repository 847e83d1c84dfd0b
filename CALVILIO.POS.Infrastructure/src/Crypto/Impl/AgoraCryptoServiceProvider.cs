/*
 * Encrypts strings and XML-serialized objects with an RSA key read once from a manifest resource
 * of the CALVILIO.POS.Licensing assembly, returning Base64 text. Each public method turns its
 * input into bytes, passes them through the EncryptSymmetric extension on that one shared provider
 * and Base64-encodes the result. The XML variants serialize with XmlSerializer first, and one of
 * them also gzips the XML before encrypting.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.Crypto.Impl
{
    public class AgoraCryptoServiceProvider : IAgoraCryptoServiceProvider
    {
        private readonly RSACryptoServiceProvider rsa;

        public AgoraCryptoServiceProvider()
        {
            // Runs in the constructor, so if the assembly cannot be loaded or the resource is
            // absent, construction itself throws.
            using (Stream stream = Assembly.Load("CALVILIO.POS.Licensing").GetManifestResourceStream("CALVILIO.POS.Licensing.agora_public_key.xml"))
            using (StreamReader sr = new StreamReader(stream))
            {
                rsa = new RSACryptoServiceProvider();
                rsa.FromXmlString(sr.ReadToEnd());
            }
        }

        public string EncryptTextToBase64(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            byte[] output = rsa.EncryptSymmetric(data);
            return Convert.ToBase64String(output);
        }

        public string EncryptXmlToBase64<T>(T value)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                xs.Serialize(memoryStream, value);
                byte[] data = memoryStream.ToArray();
                byte[] output = rsa.EncryptSymmetric(data);
                return Convert.ToBase64String(output);
            }
        }
        
        public string EncryptAndCompressXmlToBase64<T>(T value)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // leaveOpen is true so memoryStream outlives the GZipStream; disposing the zip
                // stream at the end of this block flushes the compressed tail, which is why
                // ToArray comes after it.
                using (GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                {
                    xs.Serialize(zipStream, value);
                }
                byte[] data = memoryStream.ToArray();
                byte[] output = rsa.EncryptSymmetric(data);
                return Convert.ToBase64String(output);
            }
        }
    }
}
