/*
 * Turns the Base64 payload of a protocol URL into the HTTP or HTTPS address from which the print
 * data is downloaded.
 */
using System;
using System.Text;

namespace AgPrinter
{
    public static class UriHelper
    {
        public static Uri GetConnectionUri(string encodedUri)
        {
            return new Uri(CreateRequestUri(GetConnectionParams(encodedUri)));
        }

        #region Private Methods

        private static string CreateRequestUri(ConnectionParams @params)
        {
            return $"http{(@params.IsSSL ? "s" : "")}://{@params.Hostname}:{@params.Port}/download/print-data?guid={@params.DocumentId}";
        }

        private static ConnectionParams GetConnectionParams(string encodedString)
        {
            var bytes = Convert.FromBase64String(encodedString);
            var connectionData = Encoding.UTF8.GetString(bytes).Split(':');
            bool isSSL = connectionData.Length == 4 && int.Parse(connectionData[3]) == 1;

            return new ConnectionParams
            {
                Hostname = connectionData[0],
                Port = connectionData[1].Length > 0 ? int.Parse(connectionData[1]) : isSSL ? 443 : 80,
                DocumentId = connectionData[2],
                IsSSL = isSSL
            };
        }

        #endregion
    }

    public class ConnectionParams
    {
        public string Hostname { get; set; }
        public int Port { get; set; }
        public string DocumentId { get; set; }
        public bool IsSSL { get; set; }
    }
}
