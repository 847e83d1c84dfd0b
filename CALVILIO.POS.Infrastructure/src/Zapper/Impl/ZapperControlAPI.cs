/*
 * Posts payloads that are already encrypted to the Zapper control service, whose base URL is read
 * from server settings at construction. Both calls send the body as UTF-8 in a POST to
 * "{url}/update-account" or "{url}/add-payments". Each parses the reply as a JSON object, and only
 * the account update returns something: the reply's "Content" string.
 */
using System.IO;
using System.Net;
using System.Text;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Infrastructure.Zapper.Impl
{
    public class ZapperControlAPI : IZapperControlAPI
    {
        private readonly string url;

        public ZapperControlAPI(IObjectPersister<ServerSettings> settingsStore)
        {
            url = settingsStore.Load().ZapperControlUrl;
        }

        public string UpdateAccount(string encryptedAccount)
        {
            var request = CreateWebRequest(string.Format("{0}/update-account", url), encryptedAccount);
            return Invoke(request)["Content"].Value<string>();
        }

        public void SendOperations(string encryptedOperations)
        {
            var request = CreateWebRequest(string.Format("{0}/add-payments", url), encryptedOperations);
            Invoke(request);
        }

        /// <summary>
        /// Network and parse exceptions are not caught here. A reply whose top level is not a JSON
        /// object makes the cast throw.
        /// </summary>
        private JObject Invoke(HttpWebRequest request)
        {
            var response = request.GetResponse();
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return (JObject)JsonConvert.DeserializeObject(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Writes the body immediately, so the returned request only needs GetResponse.
        /// ContentLength is set before the request stream is opened, because HttpWebRequest rejects
        /// changes to it afterwards.
        /// </summary>
        private HttpWebRequest CreateWebRequest(string url, string encryptedBody)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            var bytes = Encoding.UTF8.GetBytes(encryptedBody);
            request.ContentLength = bytes.Length;
            request.Method = "POST";
            using (var stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
            return request;
        }
    }
}
