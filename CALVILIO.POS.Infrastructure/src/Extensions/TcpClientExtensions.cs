using System;
using System.Net.Sockets;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class TcpClientExtensions
    {
        /// <summary>
        /// Winsock code for a connection that timed out.
        /// </summary>
        public const int TIMEOUT_ERROR_CODE = 10060;

        // Foreword: The Connect() operation is synchronous by design. It is one of the few Winsock operations that does not have an asynchronous equivalent.
        // The reason being that Connecting is usually very fast on LANs or even WANs unless you have slow Internet connection of course.
        // http://www.faqs.org/faqs/unix-faq/socket/
        // http://msdn.microsoft.com/en-us/library/system.net.sockets.tcpclient.aspx
        public static void Connect(this TcpClient client, string server, int port, TimeSpan timeout)
        {
            if (client == null)
                throw new ArgumentNullException("client");

            // BeginConnect with a timed wait keeps the caller from blocking beyond the given
            // timeout.
            var result = client.BeginConnect(server, port, null, null);
            // EndConnect rethrows any connect failure; on timeout the pending attempt is not
            // cancelled here.
            if (result.AsyncWaitHandle.WaitOne(timeout, true))
                client.EndConnect(result);
            else
                throw new SocketException(TIMEOUT_ERROR_CODE); //NOTE: SocketException of type: Connection timed out 10060. Win2k8Ent
        }
    }
}
