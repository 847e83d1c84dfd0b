/*
 * Decodes the connection details passed at launch and sends the finished template to the server as
 * a synchronous JSON POST, sharing one HttpClient across requests.
 */
using System.Net.Http;
using System.Text.Json;

namespace AgFingerprint
{
    public static class WebHelper
    {
        private static readonly HttpClient _client = new HttpClient();

        public static string Upload(ConnectionParams @params)
        {
            var scheme = @params.IsSSL ? "https" : "http";

            var uri = $"{scheme}://{@params.Hostname}:{@params.Port}/register/fingerprint/";

            // The body has two properties: Guid holds the registration id and Data holds the
            // Base64 template.
            var content = JsonSerializer.Serialize(new { Guid = @params.RegistrationId, Data = @params.FingerPrint });

            using var requestMessage = new HttpRequestMessage(HttpMethod.Post, uri);
            requestMessage.Content = new StringContent(content, System.Text.Encoding.UTF8, "application/json");

            using var responseMessage = _client.Send(requestMessage);
            // A non-success status throws, and the presenter catches and reports it.
            responseMessage.EnsureSuccessStatusCode();

            using var stream = responseMessage.Content.ReadAsStream();
            using var reader = new StreamReader(stream, true);
                        
            return reader.ReadToEnd();
        }

        public static ConnectionParams GetConnectionParams(string encodedString)
        {
            // The Base64 payload decodes to UTF-8 text split on colons into host, port,
            // registration id and an optional SSL flag. For example, host::id7:1 gives SSL on port
            // 443, while host:8080:id7 gives plain HTTP on 8080. Fewer than three fields, or a
            // non-numeric port or flag, throws.
            byte[] val = Convert.FromBase64String(encodedString);

            var values = System.Text.Encoding.UTF8.GetString(val).Split(':');

            var isSSL = values.Length == 4 && int.Parse(values[3]) == 1;

            return new ConnectionParams()
            {
                Hostname = values[0],
                Port = values[1].Length > 0 ? int.Parse(values[1]) : isSSL ? 443 : 80,
                RegistrationId = values[2],
                IsSSL = isSSL,
                FingerPrint = ""
            };
        }
    }

    public class ConnectionParams
    { 
        public string Hostname { get; set; }

        public int Port { get; set; }

        public string RegistrationId { get; set; }

        public bool IsSSL { get; set; }

        public string FingerPrint { get; set; }
    }
}
