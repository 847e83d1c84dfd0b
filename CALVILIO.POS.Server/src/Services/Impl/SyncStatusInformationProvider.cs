/*
 * Turns a set of key/value statistics into an XML document and encrypts it with the crypto
 * provider into a Base64 string. SyncStatsManager uses this to build the payload for the
 * sync-status service.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using CALVILIO.POS.Infrastructure.Crypto;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class SyncStatusInformationProvider : ISyncStatusInformationProvider
    {
        private readonly IAgoraCryptoServiceProvider cryptoProvider;

        public SyncStatusInformationProvider(IAgoraCryptoServiceProvider cryptoProvider)
        {
            this.cryptoProvider = cryptoProvider;
        }



        public string GetEncryptedInformation(IEnumerable<KeyValuePair<string, string>> stats)
        {
            string content = StatsToXml(stats);
            return cryptoProvider.EncryptTextToBase64(content);
        }

        /// <summary>
        /// For example, the pair ("a","1") becomes &lt;Status&gt;&lt;add key="a" value="1"
        /// /&gt;&lt;/Status&gt;, and empty input gives &lt;Status /&gt;. A null key or value makes
        /// the XAttribute constructor throw.
        /// </summary>
        private static string StatsToXml(IEnumerable<KeyValuePair<string, string>> stats)
        {
            var elements = new List<XElement>();
            foreach (KeyValuePair<string, string> pair in stats)
            {
                var element = new XElement("add",
                            new XAttribute("key", pair.Key),
                            new XAttribute("value", pair.Value));

                elements.Add(element);
            }

            return new XDocument(new XElement("Status", elements)).ToString();
        }
    }
}
