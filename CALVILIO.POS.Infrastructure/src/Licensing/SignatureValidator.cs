/*
 * Checks that an XML document's details section carries a valid RSA signature. The public key
 * comes from a resource embedded in the assembly that defines IStylable.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Infrastructure.Licensing
{
    public class SignatureValidator
    {
        private bool IsValid(string details, string base64signature)
        {
            // The key is loaded again on every call, and neither object is disposed here.
            var rsa = new RSACryptoServiceProvider();
            var agoraPubXmlStream = typeof (IStylable).Assembly.GetManifestResourceStream(
                "CALVILIO.POS.Domain.agora_public_key.xml");
            using (var reader = new StreamReader(agoraPubXmlStream))
                rsa.FromXmlString(reader.ReadToEnd());
            var signature = Convert.FromBase64String(base64signature);
            // The signed bytes are the UTF-8 text of the details element's inner XML. Any change
            // in whitespace or formatting inside it makes verification fail.
            return rsa.VerifyData(Encoding.UTF8.GetBytes(details), new SHA1CryptoServiceProvider(), signature);
        }

        public bool IsValid(XmlDocument document, string detailsPath = "/authorization/details",
                          string signaturePath = "/authorization/signature")
        {
            // Both paths must match a node; if one does not, this throws instead of returning
            // false.
            var details = document.SelectSingleNode(detailsPath).InnerXml;
            var signature = document.SelectSingleNode(signaturePath).InnerText;
            return IsValid(details, signature);
        }
    }
}
