/*
 * Encrypts UTF-8 text or XML-serialized objects with a new symmetric key for each call. That key
 * is wrapped with the RSA public key loaded in the constructor from a resource embedded in
 * CALVILIO.POS.Domain. The result is returned as one Base64 string.
 */
namespace CALVILIO.POS.Infrastructure.Crypto.Impl {
	using global::System.Security.Cryptography;
	using global::System.Reflection;
	using global::System.Text;
	using global::System.Xml.Serialization;
	using global::System.IO;

	/// <summary>
	/// Hybrid encryption with the public key embedded in CALVILIO.POS.Domain. Only the private key
	/// holder can decrypt.
	/// </summary>
	public class CryptoServiceProvider : ICryptoServiceProvider {
		private RSACryptoServiceProvider rsa;

		public CryptoServiceProvider() {
			var resource = "CALVILIO.POS.Domain.agora_public_key.xml";

			// GetManifestResourceStream returns null when the resource name is not found, and the
			// StreamReader constructor then throws.
			using(var Stream =
				Assembly.Load("CALVILIO.POS.Domain")
					.GetManifestResourceStream(resource))
			using(var reader = new StreamReader(Stream)) {
				this.rsa = new RSACryptoServiceProvider();
				this.rsa.FromXmlString(reader.ReadToEnd());
			}
		}

		public string EncryptTextToBase64(string message) {
			var data = Encoding.UTF8.GetBytes(message);
			return this.Encrypt(data);
		}

		private string Encrypt(byte[] data) {
			// SymmetricAlgorithm.Create() returns the platform's default algorithm with a freshly
			// generated random key and IV.
			var symetricKey = SymmetricAlgorithm.Create();
			var transform = symetricKey.CreateEncryptor();
			var cipherontext = transform.TransformFinalBlock(data, 0, data.Length);
			var formatter = new RSAPKCS1KeyExchangeFormatter(this.rsa);
			byte[] secretkey = formatter.CreateKeyExchange(symetricKey.Key);
			// The layout is the RSA-wrapped key, then the IV, then the ciphertext. With a 1024-bit
			// RSA key and a 16-byte IV, the IV sits at bytes 128–143 and the ciphertext starts at
			// 144, so a reader must know both sizes to split the blob.
			var final = new byte[secretkey.Length + symetricKey.IV.Length + cipherontext.Length];
			global::System.Buffer.BlockCopy(secretkey, 0, final, 0, secretkey.Length);
			global::System.Buffer.BlockCopy(symetricKey.IV, 0, final, secretkey.Length, symetricKey.IV.Length);
			global::System.Buffer.BlockCopy(cipherontext, 0, final, secretkey.Length + symetricKey.IV.Length, cipherontext.Length);
			return global::System.Convert.ToBase64String(final);
		}

		public string EncryptXmlToBase64<T>(T value) {
			var serializer = new XmlSerializer(typeof(T));
			using(var stream = new MemoryStream()) {
				// The whole serialized document, including its XML declaration, is what gets
				// encrypted.
				serializer.Serialize(stream, value);
				var data = stream.ToArray();
				return this.Encrypt(data);
			}
		}
	}
}
